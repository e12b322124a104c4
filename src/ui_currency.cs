/// <summary>
/// Shows one currency's amount as rich text. With update set, it polls each frame and eases the
/// shown number toward the player's value; otherwise it redraws on each Refresher.UI event. Draw
/// concatenates optional colour tags named after the currency, the formatted number, and an
/// optional smaller "/ max" suffix.
/// </summary>
public class ui_currency : UnityEngine.MonoBehaviour {

    public UnityEngine.UI.Text text_currency;
    public data_currency_element currency;
    public bool update;
    public bool withMax;
    public bool withColor;
    player_currency_element player_cur {
        get {
            return player.ins.currency.Get_dic(this.currency.name);
        }
    }
    private double num_now;
    System.Text.StringBuilder sb;
    /// <summary>
    /// Draws 0 at Awake so the label starts from zero before the player loads.
    /// </summary>
    private void Awake() {
        this.num_now = 0.0;
        this.Draw(this.num_now);
    }
    void OnEnable() {
        if (this.update) {
            if (player.isLoaded) {
                // In update mode each enable jumps straight to the current value rather than
                // animating from the old one.
                this.num_now = (double)this.player_cur.num;
                this.Draw(this.num_now);
            }
        } else {
            Refresher.UI.AddListener(new UnityEngine.Events.UnityAction(this.Refresh_UI));
            if (player.isLoaded) {
                this.Refresh_UI();
            }
        }
    }
    void OnDisable() {
        if (this.update) {
            return;
        }
        Refresher.UI.RemoveListener(new UnityEngine.Events.UnityAction(this.Refresh_UI));
    }
    void Refresh_UI() {
        if (this.update) {
            return;
        }
        this.Draw((double)this.player_cur.num);
    }
    private void Update() {
        if (!player.isLoaded) {
            return;
        }
        if (this.update) {
            double num_target = (double)this.player_cur.num;
            if (this.num_now != num_target) {
                float time_scale = UnityEngine.Time.deltaTime;
                if (time_scale <= 0.001f) {
                    time_scale = 0.001f;
                }
                // Each frame closes 5×deltaTime of the remaining gap. deltaTime is floored at
                // 0.001, so a zero deltaTime still moves the value. From 0 to 1000 at 60 fps, the
                // first frame shows about 83.
                this.num_now = Mathd.Lerp(this.num_now, num_target, time_scale * 5f);
                // Values below 0.01 are snapped to 0, so a balance that drops to zero ends exactly
                // at zero.
                if (this.num_now < 0.00999999977648258) {
                    this.num_now = 0.0;
                }
                this.Draw(this.num_now);
            }
        }
    }
    void Draw(double num) {
        this.sb = new System.Text.StringBuilder();
        if (this.withColor) {
            // The tag uses the currency name without its prefix and is closed after the number and
            // suffix.
            this.sb.Append(string.Format("<{0}>", this.currency.name_withoutPrefix));
        }
        this.sb.Append(this.currency.toStringFormat(num, false));
        if (this.withMax) {
            // The max suffix uses three quarters of the label's font size, rounded; a font size of
            // 40 gives 30.
            this.sb.Append(string.Format("<size={1}> / {0}</size>", this.currency.toStringFormat((double)this.currency.max, false), UnityEngine.Mathf.RoundToInt(this.text_currency.fontSize / 4f * 3f)));
        }
        if (this.withColor) {
            this.sb.Append(string.Format("</{0}>", this.currency.name_withoutPrefix));
        }
        this.text_currency.text = this.sb.ToString();
    }
}
