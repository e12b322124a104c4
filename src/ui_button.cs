/// <summary>
/// Drives a pointer-based button. Pointer events set isPressing and fire OnClick. Each frame,
/// LateUpdate reads interactable and isPressing, toggles the optional "Normal" and "Disabled"
/// children, and eases the local scale toward 1, or 1.1 while pressed. Subclasses hook in through
/// the virtual Pointer_Down, Pointer_Up and Pointer_Exit and the lifecycle methods.
/// </summary>
public class ui_button : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IEventSystemHandler, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.IPointerExitHandler {

    UnityEngine.Transform obj_Normal;
    UnityEngine.Transform obj_Disabled;
    public UnityEngine.Events.UnityEvent OnClick;
    public bool isPressing {
        get;
        protected set;
    }
    public bool interactable = true;
    const float SIZE_MAX = 1.1f;
    const float SIZE_SPEED = 20f;
    const string NAME_NORMAL = "Normal";
    const string NAME_DISABLED = "Disabled";
    /// <summary>
    /// Children are looked up by name once; either may be absent, so LateUpdate null-checks both.
    /// </summary>
    protected virtual void Awake() {
        this.isPressing = false;
        this.obj_Normal = base.transform.FindChild(ui_button.NAME_NORMAL);
        this.obj_Disabled = base.transform.FindChild(ui_button.NAME_DISABLED);
    }
    protected virtual void OnEnable() {
    }
    protected virtual void LateUpdate() {
        float size_target = 1f;
        if (this.interactable) {
            if (this.isPressing) {
                size_target = ui_button.SIZE_MAX;
            }
            if (this.obj_Normal != null) {
                this.obj_Normal.gameObject.SetActive(true);
            }
            if (this.obj_Disabled != null) {
                this.obj_Disabled.gameObject.SetActive(false);
            }
        } else {
            // Turning interactable off mid-press clears isPressing, so a later pointer up fires no
            // click.
            this.isPressing = false;
            if (this.obj_Normal != null) {
                this.obj_Normal.gameObject.SetActive(false);
            }
            if (this.obj_Disabled != null) {
                this.obj_Disabled.gameObject.SetActive(true);
            }
        }
        // Only x is read, which is enough because every write below sets all three axes to the
        // same value.
        float size_now = base.transform.localScale.x;
        if (size_now == size_target) {
            return;
        }
        // Lerp approaches its target geometrically and would not land on it exactly, so the scale
        // snaps within 0.001. At 60 fps the factor is 20×0.0167≈0.33, so a gap of 0.1 shrinks to
        // about 0.067, then 0.045, and so on.
        if (UnityEngine.Mathf.Abs(size_now - size_target) <= 0.001f) {
            base.transform.localScale = UnityEngine.Vector3.one * size_target;
            return;
        }
        // Below 20 fps the factor exceeds 1; Vector3.Lerp clamps it, so the scale jumps straight
        // to the target.
        base.transform.localScale = UnityEngine.Vector3.Lerp(base.transform.localScale, UnityEngine.Vector3.one * size_target, ui_button.SIZE_SPEED * UnityEngine.Time.deltaTime);
    }
    protected virtual void Pointer_Down() {
        if (!this.interactable) {
            return;
        }
        this.isPressing = true;
    }
    protected virtual void Pointer_Up() {
        if (!this.interactable) {
            return;
        }
        this.OnClick.Invoke();
    }
    /// <summary>
    /// Leaving the button cancels the press, so a release outside it does not click.
    /// </summary>
    protected virtual void Pointer_Exit() {
        this.isPressing = false;
    }
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData) {
        this.Pointer_Down();
    }
    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData) {
        // A click needs a press that began on this button and was not cancelled by exit or by
        // losing interactable. A release that ends a drag also gives no click.
        if (!this.isPressing) {
            return;
        }
        this.isPressing = false;
        if (eventData.dragging) {
            return;
        }
        this.Pointer_Up();
    }
    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData) {
        this.Pointer_Exit();
    }
}
