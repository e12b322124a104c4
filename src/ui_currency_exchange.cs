/// <summary>
/// Offers a fixed exchange of one currency amount for another. Start fills the source label, target
/// icon and target label once, skipping any that are unassigned. Click_Button opens a confirmation
/// warning; on agree, the callback checks both balances, moves the amounts and raises Refresher.UI.
/// </summary>
public class ui_currency_exchange : UnityEngine.MonoBehaviour {
    public CurNumPair currency_from;
    public CurNumPair currency_target;
    public UnityEngine.UI.Text text_currency_from;
    public UnityEngine.UI.Image img_currency_target;
    public UnityEngine.UI.Text text_currency_target;
    void Start() {
        if (this.text_currency_from != null) {
            this.text_currency_from.text = this.currency_from.toStringFormat(true);
        }
        if (this.img_currency_target != null) {
            this.img_currency_target.sprite = this.currency_target.currency.icon;
        }
        if (this.text_currency_target != null) {
            this.text_currency_target.text = this.currency_target.toStringFormat(false);
        }
    }
    public void Click_Button() {
        // The checks run when the player agrees, not when the button is clicked, so they see the
        // balances at confirmation time.
        System.Action event_agree = delegate() {
            player_currency_element cur0 = player.ins.currency.Get_dic(this.currency_from.currency.name);
            player_currency_element cur1 = player.ins.currency.Get_dic(this.currency_target.currency.name);
            // Both checks come before any change, so a failed target-limit check leaves the source
            // balance untouched.
            if (!cur0.Can_Use((double)this.currency_from.num)) {
                ui.ins.alert.alert("alert_no_currency", true);
                return;
            }
            if (!cur1.Can_Add((double)this.currency_target.num)) {
                ui.ins.alert.alert("alert_max", true);
                return;
            }
            cur0.Use((double)this.currency_from.num);
            // Passes this object's position along with the amount added.
            cur1.Add((double)this.currency_target.num, new UnityEngine.Vector3?(this.transform.position), false);
            // Raised so every subscribed label redraws with the new balances.
            Refresher.UI.Invoke();
        };
        ui.ins.warning.Add("warning_buy_simple", "continue", "cancel", event_agree, new object[]{
            this.currency_from.toStringFormat(true),
            this.currency_target.toStringFormat(true)
        });
    }
}
