/*
 * One place row: on each UI refresh it shows either level, stat text and next upgrade cost, or the
 * rank that unlocks the place; its buttons move the ship, teleport, or refund the place's upgrades
 * after confirmation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_amber_cell : MonoBehaviour
{
    //data
    public data_place_element place;

    public GameObject panel_normal;
    public GameObject panel_disabled;

    public Text text_name;
    public Text text_info;
    public Text text_lv;
    public Text text_need;

    public Text text_needRank;

    public ui_button button_refund;

    void OnEnable()
    {
        //trigger
        Refresher.UI.AddListener(Refresh_UI);

        // Subscribing only waits for the next refresh event, so the row is drawn at once if player
        // data is already loaded.
        if (player.isLoaded) { Refresh_UI(); }
    }
    void OnDisable()
    {
        //trigger
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    void Refresh_UI()
    {
        if (place.isInteractable)
        {
            panel_normal.SetActive(true);
            panel_disabled.SetActive(false);

            player_place_element player_element = player.ins.place.Get_dic(place);

            text_name.text = stringFormat.get_language(place.name);
            text_lv.text = player_element.lv_now.ToString();

            text_info.text = player_element.Get_Stat_Info();

            // Below the current level cap the cost for the current level is shown; at the cap the
            // text becomes a locked icon plus the rank needed to raise the cap.
            if (player_element.lv < place.upgrade_manager.lv_max_now)
            {
                text_need.text = string.Format("{0} : {1}", 
                    stringFormat.get_language("next"),
                    data.ins.currecny.amber.toStringFormat(place.upgrade_manager.upgrade_cost_formular.Calculate((int)player_element.lv), true));
            }
            else
            {
                text_need.text = string.Format("{0} {1}",
                    stringFormat.get_quad("locked"),
                    stringFormat.need_rank(place.upgrade_manager.next_rank_needed, text_need.fontSize));
            }

            // Refund is offered only after at least one level has been bought.
            button_refund.gameObject.SetActive(player_element.lv > 0);
        }
        else
        {
            panel_normal.SetActive(false);
            panel_disabled.SetActive(true);

            text_needRank.text = string.Format("<size=11><green>Rank</green></size> {0}", place.rank);
        }
    }

    public void Click_ShortCut()
    {
        // Checks run in order: no place does nothing, and a locked place or the place the ship is
        // already at each shows an alert and stops before any move.
        if (place == null) { return; }
        else if (!place.isInteractable)
        {
            ui.ins.alert.alert("alert_place_notyet", true); return;
        }
        else if (player.ins.ship.isPlace(place))
        {
            ui.ins.alert.alert("alert_place_ishere", true); return;
        }

        //①ship
        player.ins.ship.SmartMove(place);
    }
    public void Click_Refund()
    {
        //player_place_data
        CurNumPair refund_pair = player.ins.place.dic[place.name].Refund_need;

        //①warning
        ui.ins.warning.Add("warning_place_refund", "continue", "cancel",
            delegate ()
            {
                //①
                player.ins.place.dic[place.name].Refund();

                //②
                Refresher.UI.Invoke();

                return;
            },
            refund_pair.toStringFormat(true));
    }
    public void Click_Portal()
    {
        player.ins.ship.Portal(place);
    }
}
