/// <summary>
/// Runs a stack of confirmation dialogs on one shared panel. Each Add wraps the text setup in an
/// action, pushes it with its agree and cancel callbacks, and shows the newest. Agree and Close run
/// the top entry's callback, pop it, and show the one below, hiding the panel when the stack is
/// empty. An empty cancel key gives a single "next" button that Close ignores.
/// </summary>
public class ui_warning : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject Panel;
    public UnityEngine.GameObject button_agree;
    public UnityEngine.GameObject button_next;
    public UnityEngine.UI.Text text_info;
    public UnityEngine.UI.Text text_agree;
    public UnityEngine.UI.Text text_cancel;
    public UnityEngine.UI.Text text_next;
    bool CanClose;
    System.Collections.Generic.List<ui_warning_element> list_actions = new System.Collections.Generic.List<ui_warning_element>();
    public bool isOpened {
        get {
            return this.Panel.activeSelf;
        }
    }
    /// <summary>
    /// Passes an empty cancel key, so this form shows the single "next" button.
    /// </summary>
    public void Add(string info, string agree, System.Action event_agree, params object[] options) {
        this.Add(info, agree, string.Empty, event_agree, null, options);
    }
    public void Add(string info, string agree, string cancel, System.Action event_agree, params object[] options) {
        this.Add(info, agree, cancel, event_agree, null, options);
    }
    public void Add(string info, string agree, string cancel, System.Action event_agree, System.Action event_cancel, params object[] options) {
        // Setup is stored rather than run now, so a dialog that comes back after a newer one
        // closes redraws its own text and buttons.
        System.Action event_warning = delegate() {
            this.text_info.text = stringFormat.get_language(info, options);
            if (!string.IsNullOrEmpty(cancel)) {
                this.button_agree.SetActive(true);
                this.button_next.SetActive(false);
                this.text_agree.text = stringFormat.get_language(agree);
                this.text_cancel.text = stringFormat.get_language(cancel);
                // CanClose is shared and reflects the dialog drawn last, which is the top entry
                // because Play draws the top.
                this.CanClose = true;
            } else {
                this.button_agree.SetActive(false);
                this.button_next.SetActive(true);
                this.text_next.text = stringFormat.get_language(agree);
                this.CanClose = false;
            }
        };
        this.list_actions.Add(new ui_warning_element(event_warning, event_agree, event_cancel));
        this.Play();
    }
    void Play() {
        int lenth = this.list_actions.Count;
        if (lenth <= 0) {
            this.Panel.SetActive(false);
            return;
        }
        this.Panel.SetActive(true);
        // Newest first: a dialog added while another is open is shown on top, and the earlier one
        // returns when it is dismissed.
        this.list_actions[lenth - 1].Play();
    }
    public void Agree() {
        int num = this.list_actions.Count;
        // The callback runs before removal and may Add another dialog. New entries go at the end,
        // so index num-1 still holds the one just agreed, and the newer dialog is then shown.
        this.list_actions[num - 1].Agree();
        if (this.list_actions.Count > 0) {
            this.list_actions.RemoveAt(num - 1);
        }
        this.Play();
    }
    public void Close() {
        // Single-button dialogs ignore Close and can be dismissed only through Agree.
        if (this.CanClose == false) {
            return;
        }
        int num = this.list_actions.Count;
        if (num > 0) {
            this.list_actions[num - 1].Close();
        }
        if (this.list_actions.Count > 0) {
            this.list_actions.RemoveAt(num - 1);
        }
        this.Play();
    }
}
/// <summary>
/// Holds one dialog's setup, agree and cancel actions. Each call skips a null action, so a dialog
/// without a cancel callback just closes.
/// </summary>
public class ui_warning_element {
    System.Action event_warning;
    System.Action event_agree;
    System.Action event_cancel;
    public ui_warning_element(System.Action event_warning, System.Action event_agree, System.Action event_cancel) {
        this.event_warning = event_warning;
        this.event_agree = event_agree;
        this.event_cancel = event_cancel;
    }
    public void Play() {
        if (this.event_warning != null) {
            this.event_warning.Invoke();
        }
    }
    public void Agree() {
        if (this.event_agree != null) {
            this.event_agree.Invoke();
        }
    }
    public void Close() {
        if (this.event_cancel != null) {
            this.event_cancel.Invoke();
        }
    }
}
