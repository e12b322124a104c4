/*
 * Shop entry that displays a price. Clicking opens a warning dialog that shows the price and the
 * buff duration. The dialog's callback spends the price, adds a timed buff and fires the refresh
 * event so listening UI redraws.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

public class ui_win_shop_special_buff : MonoBehaviour
{
    public ObscuredDouble time_buff;
    public CurNumPair price;
    public Text text_price;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    void Refresh_UI()
    {
        text_price.text = price.toStringFormat(true);
    }

    public void Click()
    {
        // Affordability is checked when the callback runs, not when the button is clicked, so an
        // alert replaces the purchase if funds fall short by then.
        System.Action call_back = () =>
        {
            if (!player.ins.currency.Can_Use(price))
            {
                ui.ins.alert.alert("alert_no_currency",true);
                return;
            }
            player.ins.currency.Use(price);
            player.ins.www.Add_Buff((double)time_buff);
            Refresher.UI.Invoke();
        };
        ui.ins.warning.Add("warning_shop_special_buff","continue","cancel", call_back,price.toStringFormat(true), stringFormat.sec_toTime((double)time_buff));
    }
}
