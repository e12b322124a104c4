/// <summary>
/// Adds an optional "Selected" child that shows the selected flag, and is kept hidden while the
/// button is not interactable. It is applied after the base button has updated its own visuals.
/// </summary>
public class ui_button_selectable : ui_button {
    public bool selected;
    UnityEngine.Transform obj_Selected;
    const string NAME_SELECTED = "Selected";
    protected override void Awake() {
        base.Awake();
        this.obj_Selected = base.transform.FindChild(ui_button_selectable.NAME_SELECTED);
    }
    protected override void LateUpdate() {
        base.LateUpdate();
        if (this.obj_Selected != null) {
            if (this.interactable) {
                this.obj_Selected.gameObject.SetActive(this.selected);
            } else {
                this.obj_Selected.gameObject.SetActive(false);
            }
        }
    }
}
