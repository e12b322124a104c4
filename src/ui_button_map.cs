/// <summary>
/// Starts each enable at zero scale, so the base LateUpdate grows the button back to full size as a
/// pop-in.
/// </summary>
public class ui_button_map : ui_button {
    protected override void OnEnable() {
        base.OnEnable();
        base.transform.localScale = UnityEngine.Vector3.zero;
    }
}
