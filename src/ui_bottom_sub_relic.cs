/*
 * Shows the relic random-draw panel with its gem price, only while the ship is at the place
 * assigned to place_special_003. The warning path first checks the gem balance, then asks for
 * confirmation. On confirmation it calls OnClick_random, which adds random relics from the
 * button's position and refreshes the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_relic : MonoBehaviour
{
    public GameObject panel;

    //Var
    public data_place_element place_special_003;

    //UI
    public Text text_price;

    public Button button_random;



    void OnEnable () {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) Refresh_UI ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI () {
        //Active
        panel.SetActive (player.ins.ship.isPlace (place_special_003));

        text_price.text = data.ins.currecny.gem.toStringFormat(player_relic.RANDOM_PRICE, true);
    }

    public void OnClick_random_withWarn () {
        int price = player_relic.RANDOM_PRICE;
        // Too few gems shows an alert and returns before any warning is shown.
        if (!player.ins.currency.gem.Can_Use (price)) {
            ui.ins.alert.alert ("alert_no_currency", true);
            return;
        }


        ui.ins.warning.Add ("warning_relic_random", "continue", "cancel", ()=>{
            OnClick_random ();
        }, data.ins.currecny.gem.toStringFormat(price, true), player_relic.RANDOM_NUM);
    }

    public void OnClick_random () {
        player.ins.relic.Add_Randoms (button_random.transform.position, false);

        Refresher.UI.Invoke ();
    }
}
