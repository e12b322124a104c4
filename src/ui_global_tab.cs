/*
 * Pairs child pages under parent_page, by index, with ui_button_selectable components under
 * parent_button, and shows one page at a time. Awake opens page 0, or closes all when
 * allowSwitchOff is set. In switch-off mode, opening the page already open closes it, and the
 * selected flags mirror the pages. Otherwise the open page's Button is made non-interactable.
 */
using System.Linq;

public class ui_global_tab : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform parent_page;
    public UnityEngine.Transform parent_button;
    public bool allowSwitchOff;
    System.Collections.Generic.List<UnityEngine.GameObject> _tab_pages = new System.Collections.Generic.List<UnityEngine.GameObject>();
    System.Collections.Generic.List<ui_button_selectable> _tabs_buttons = new System.Collections.Generic.List<ui_button_selectable>();
    /// <summary>
    /// Collected on first access and cached; later changes to the children are not seen once the
    /// list is non-empty.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.GameObject> tab_pages {
        get {
            if (this._tab_pages.Count == 0) {
                foreach (UnityEngine.Transform child in this.parent_page) {
                    this._tab_pages.Add(child.gameObject);
                }
            }
            return this._tab_pages;
        }
    }
    public System.Collections.Generic.List<ui_button_selectable> tab_buttons {
        get {
            if (this._tabs_buttons.Count == 0) {
                this._tabs_buttons = this.parent_button.GetComponentsInChildren<ui_button_selectable>().ToList<ui_button_selectable>();
            }
            return this._tabs_buttons;
        }
    }
    /// <summary>
    /// Index of the first active page, or -1 when none is active.
    /// </summary>
    public int page_opened {
        get {
            int num = this.tab_pages.Count;
            for (int i = 0; i < num; i++) {
                if (this.tab_pages[i].activeSelf) {
                    return i;
                }
            }
            return -1;
        }
    }
    /// <summary>
    /// Only indices present in both lists are touched, so extra pages or buttons are left alone.
    /// </summary>
    int element_num {
        get {
            return UnityEngine.Mathf.Min(this.tab_pages.Count, this.tab_buttons.Count);
        }
    }
    void Awake() {
        if (this.allowSwitchOff) {
            this.Close_All();
            return;
        }
        this.Open_Page(0);
    }
    public void Open_Page(int no) {
        int lenth = this.element_num;
        for (int i = 0; i < lenth; i++) {
            if (this.allowSwitchOff) {
                // Acts as a toggle: the open page's own index closes it, and an index outside the
                // range closes every page.
                bool isOpen = i == no && !this.tab_pages[i].activeSelf;
                this.tab_pages[i].SetActive(isOpen);
                this.tab_buttons[i].selected = isOpen;
            } else {
                bool isOpen = i == no;
                this.tab_pages[i].SetActive(isOpen);
                // Uses the UnityEngine.UI.Button on the same object, not the selectable's own
                // flag, so the open tab's Button cannot be clicked again.
                this.tab_buttons[i].GetComponent<UnityEngine.UI.Button>().interactable = !isOpen;
            }
        }
    }
    public void Close_All() {
        int lenth = this.element_num;
        for (int i = 0; i < lenth; i++) {
            this.tab_pages[i].SetActive(false);
            this.tab_buttons[i].selected = false;
        }
    }
}
