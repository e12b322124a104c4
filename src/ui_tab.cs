/*
 * Pairs pages with UnityEngine.UI.Button tabs by index, like ui_global_tab, but remembers the open
 * index in page_now instead of reading page activity. Open_Page clamps the index, turns a repeat
 * request into a close when allowSwitchOff is set, and disables the open page's button. Close_All
 * is Open_Page(-1).
 */
using System.Linq;

public class ui_tab : UnityEngine.MonoBehaviour {
    public UnityEngine.Transform parent_page;
    public UnityEngine.Transform parent_button;
    public bool allowSwitchOff;
    int page_now;
    System.Collections.Generic.List<UnityEngine.GameObject> _tab_pages = new System.Collections.Generic.List<UnityEngine.GameObject>();
    System.Collections.Generic.List<UnityEngine.UI.Button> _tabs_buttons = new System.Collections.Generic.List<UnityEngine.UI.Button>();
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
    public System.Collections.Generic.List<UnityEngine.UI.Button> tab_buttons {
        get {
            if (this._tabs_buttons.Count == 0) {
                // The true argument includes inactive children, so hidden tab buttons are still
                // paired.
                this._tabs_buttons = this.parent_button.GetComponentsInChildren<UnityEngine.UI.Button>(true).ToList<UnityEngine.UI.Button>();
            }
            return this._tabs_buttons;
        }
    }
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
        if (this.allowSwitchOff) {
            // The clamp allows -1 (none) up to lenth, one past the last page. lenth matches no
            // page and closes all: with 3 pages, Open_Page(7) becomes 3 and leaves every page
            // hidden.
            no = UnityEngine.Mathf.Clamp(no, -1, lenth);
            // Asking for the page already open becomes -1, which closes it.
            if (this.page_now == no) {
                no = -1;
            }
        } else {
            // Negative requests become page 0.
            no = UnityEngine.Mathf.Clamp(no, 0, lenth);
        }
        int page_now = this.page_now;
        for (int i = 0; i < lenth; i++) {
            bool flag;
            if (this.allowSwitchOff) {
                flag = (i == no && page_now != no);
                this.tab_pages[i].SetActive(flag);
                this.tab_buttons[i].interactable = !flag;
            } else {
                flag = (i == no);
                this.tab_pages[i].SetActive(flag);
                this.tab_buttons[i].interactable = !flag;
            }
        }
        // Stores the index after clamping and toggling, so the next call compares against what is
        // actually shown (-1 when all are closed).
        this.page_now = no;
    }
    public void Close_All() {
        this.Open_Page(-1);
    }
}
