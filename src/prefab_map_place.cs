/*
 * A pooled map button for a place. Awake subscribes it to Refresher's UI and per-second events,
 * and both handlers return early unless the camera is in map mode. Refresh_UI sets
 * interactability, the name with its level, the quest mark, and the disabled panel for visible
 * legend places. It then calls Refresh_Sec, which sets the charge icon and the time text: time
 * left in normal mode, mana cost in portal mode. OnClick moves the ship there or uses a portal,
 * then returns the map to normal mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class prefab_map_place : SimplePool_element<data_place_element> {
    public ui_button button;
    public Image img_icon, img_quest,icon_charge;
    public Text text_time;
    public Text text_name;

    [Header("Disabled")]
    public Image img_icon_disabled;
    public Text text_name_disabled;
    public GameObject panel_diabled;

    void Awake() {
        Refresher.UI.AddListener(Refresh_UI);
        Refresher.Sec.AddListener(Refresh_Sec);

        // Stays non-interactable until Refresh_UI reads Data.isInteractable.
        button.interactable = false;
    }

    public override void Instantiate() {
        name = Data.name;
        transform.localPosition = Data.position;
        img_icon.sprite = Data.icon;
        img_icon_disabled.sprite = Data.icon;
    }

    public void Refresh_UI() {
        if (cam.ins.mode_now != cam.mode.map)
            return;

        button.interactable = Data.isInteractable;
        if (button.interactable) {
            panel_diabled.SetActive(false);
            player_place_element p_place = player.ins.place.Get_dic(Data);
            // A level above 0 is shown in parentheses, for example name (3).
            if (p_place.lv_now > 0)
                text_name.text = string.Format("{0} ({1})", stringFormat.get_language(Data.name), p_place.lv_now);
            else
                text_name.text = stringFormat.get_language(Data.name);

            // The quest mark shows when the player's doing_place list holds this place.
            img_quest.gameObject.SetActive(player.ins.quest.doing_place.Contains(Data));
        } else {
            // Only visible legend places that are not interactable show the disabled panel with
            // their name.
            if (Data.type == data_place.Type.legend && Data.isVisible) {
                panel_diabled.SetActive(true);
                player_place_element p_place = player.ins.place.Get_dic(Data);
                if (p_place.lv_now > 0)
                    text_name_disabled.text = string.Format("{0} ({1})", stringFormat.get_language(Data.name), p_place.lv_now);
                else
                    text_name_disabled.text = stringFormat.get_language(Data.name);
            } else
                panel_diabled.SetActive(false);
        }
        // Refreshes the per-second parts so they match the new interactable state.
        Refresh_Sec();
    }

    public void Refresh_Sec() {
        if (cam.ins.mode_now != cam.mode.map)
            return;

        // A non-interactable place leaves its icon and time text as they were.
        if (button.interactable) {
            if(Data.type == data_place.Type.field)
            {
                // A field at the character's rank always shows the boss icon; other fields show
                // the charge icon only when charge is ready.
                if(Data.rank == player.ins.character.rank)
                {
                    icon_charge.sprite = data.ins.sprite.dic["map_boss"];
                    icon_charge.gameObject.SetActive(true);
                }
                else
                {
                    icon_charge.sprite = data.ins.sprite.dic["map_charge_fish"];
                    icon_charge.gameObject.SetActive(player.ins.place.Get_dic(Data).charge_isReady);
                }
            }
            else if (Data.type == data_place.Type.farm)
            {
                icon_charge.sprite = data.ins.sprite.dic["map_charge_ready"];
                icon_charge.gameObject.SetActive(player.ins.farm.reward_isFull);
            }
            else
            {
                icon_charge.sprite = data.ins.sprite.dic["map_charge_ready"];
                icon_charge.gameObject.SetActive(player.ins.place.Get_dic(Data).charge_isReady);
            }
                

            if (map.ins.state == map.State.normal) {
                if (Data.type == data_place.Type.field) {
                    text_time.gameObject.SetActive(false);
                }
                else if(Data.type == data_place.Type.farm)
                {
                    double reward_timeNeed = player.ins.farm.reward_time_need;
                    // Farm time shows only while reward time is positive, and it is truncated to
                    // whole seconds.
                    text_time.gameObject.SetActive(reward_timeNeed > 0);
                    text_time.text = stringFormat.sec_toTime((int)reward_timeNeed, false);
                }
                else if(Data.type == data_place.Type.special) {
                    // Special places hide the time when charged or when not chargeable.
                    if (player.ins.place.Get_dic(Data).charge_isReady || !Data.chargeable_place)
                        text_time.gameObject.SetActive(false);
                    else {
                        text_time.gameObject.SetActive(true);
                        text_time.text = stringFormat.sec_toTime(player.ins.place.Get_dic(Data).charge_time_left, false);
                    }
                } else
                    text_time.gameObject.SetActive(false);

                // God mode with show_map_charge_time overrides the text above with the charge time
                // left.
                if (godmod.ins.isGodmod && godmod.ins.show_map_charge_time) {
                    text_time.gameObject.SetActive(true);
                    text_time.text = stringFormat.sec_toTime(player.ins.place.Get_dic(Data).charge_time_left, false);
                }
            } else if (map.ins.state == map.State.portal) {
                // The current place shows no cost, because a portal to it is refused.
                if (player.ins.ship.place_now == Data)
                    text_time.gameObject.SetActive(false);
                else {
                    int cost = PortalManaCalculator.Get_Portal_needMana(Data);

                    text_time.gameObject.SetActive(true);
                    // A cost of 0 shows the free label after the mana symbol.
                    if (cost == 0)
                        text_time.text = player.ins.currency.mana.element.quad + " " + stringFormat.get_language("free");
                    else
                        text_time.text = string.Format("{0} {1:0}", player.ins.currency.mana.element.quad, cost);
                }
            }
        }
    }

    public void OnClick() {
        if (map.ins.state == map.State.normal)
            player.ins.ship.Set_Place(Data);
        else if (map.ins.state == map.State.portal) {
            if (player.ins.ship.place_now == Data) {
                // Returns before the reset below, so the map stays in portal mode.
                ui.ins.alert.alert("alert_map_portal_same", true);
                return;
            }

            player.ins.ship.Portal(Data);
        }

        // Every other path ends back in normal mode, even after a portal.
        map.ins.state = map.State.normal;
    }
}
