/// <summary>
/// Repeats OnPressing while the button is held, with the interval shrinking the longer it is held.
/// LateUpdate counts time toward the current interval. Pointer_Down resets the count, and a hold
/// that repeated at least once suppresses the normal click on release.
/// </summary>
public class ui_button_pressing : ui_button {

    public UnityEngine.Events.UnityEvent OnPressing;
    float Tick_Time = 0.7f;
    int invoke_count;
    float tick_time_count;
    float Tick_Inertia_Factor = 0.5f;
    int Tick_Inertia_MaxStep = 4;
    int Tick_Inertia_Count_Tick = 3;
    protected override void Awake() {
        base.Awake();
        this.invoke_count = 0;
        this.tick_time_count = 0f;
    }
    protected override void OnEnable() {
        base.OnEnable();
        this.isPressing = false;
        this.invoke_count = 0;
        this.tick_time_count = 0f;
    }
    protected override void LateUpdate() {
        base.LateUpdate();
        if (this.interactable && this.isPressing) {
            // The interval halves for every three repeats, up to four halvings. invoke_count 0
            // gives 0.7 s; 1–3 give 0.35 s; 4–6 give 0.175 s; from 10 on it stays at 0.7/16 ≈
            // 0.044 s.
            float tick_target = this.Tick_Time * UnityEngine.Mathf.Pow(this.Tick_Inertia_Factor, UnityEngine.Mathf.Clamp(UnityEngine.Mathf.Ceil((float)this.invoke_count / (float)this.Tick_Inertia_Count_Tick), 0f, (float)this.Tick_Inertia_MaxStep));
            this.tick_time_count += UnityEngine.Time.deltaTime;
            if (this.tick_time_count > tick_target) {
                // If an addon instance exists with fast_upgrade off, each elapsed interval shows
                // an alert instead of repeating. invoke_count then stays 0, so the release still
                // clicks once. If addon.ins is null, repeats proceed.
                if (addon.ins != null && !addon.ins.setting.fast_upgrade) {
                    ui.ins.alert.alert("alert_turn_fastupgrade_on", true);
                    this.tick_time_count = 0f;
                } else {
                    this.OnPressing.Invoke();
                    this.tick_time_count = 0f;
                    this.invoke_count++;
                }
            }
        }
    }
    protected override void Pointer_Down() {
        base.Pointer_Down();
        this.invoke_count = 0;
        this.tick_time_count = 0f;
    }
    protected override void Pointer_Up() {
        // A hold that already repeated at least once does not also click on release.
        if (this.invoke_count > 0) {
            return;
        }
        base.Pointer_Up();
    }
}
