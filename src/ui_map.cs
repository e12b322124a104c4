/*
 * Map screen overlay. Refresh_UI runs on every UI refresh and sets panel visibility, portal button
 * states and the portal icon. Refresh_Sec runs every tick of the second timer and draws the
 * farm-portal cooldown, but only while the camera is in map mode. The two Click handlers start a
 * farm portal or toggle the map's portal-selection state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_map : MonoBehaviour
{
    public GameObject Panel;

    public GameObject icon_left;
    public GameObject icon_right;

    public Image img_portal_farm;
    public Image img_portal_farm_glow;
    public Text text_portal_farm_time;

    public Image img_portal;
    public Image img_portal_glow;

    public Button button_portal_farm;
    public Button button_portal;

    // function

    private void Awake()
    {
        // Subscribed in Awake with no matching removal here, so the listeners stay for this
        // object's lifetime.
        Refresher.UI.AddListener(Refresh_UI);
        Refresher.Sec.AddListener(Refresh_Sec);
    }

    void Refresh_UI()
    {
        Panel.SetActive(cam.ins.mode_now == cam.mode.map);

        //portal farm
        button_portal_farm.interactable = player.ins.place.farm.place.isInteractable;

        //portal
        button_portal.interactable = player.ins.character.base_rank >= data.ins.setting.portal_rank;
        // The portal icon shows at full opacity with a glow only while the map is in
        // portal-selection mode; otherwise it drops to 60% alpha.
        if (map.ins.state == map.State.portal)
        {
            img_portal.color = Color.white;
            img_portal_glow.gameObject.SetActive(true);
        }
        else
        {
            var color = Color.white;
            color.a = 0.6f;
            img_portal.color = color;
            img_portal_glow.gameObject.SetActive(false);
        }

        // Fires every second-tick listener, not just this panel's, so the cooldown redraws at once
        // instead of on the next tick.
        Refresher.Sec.Invoke();
    }

    void Refresh_Sec()
    {
        if (cam.ins.mode_now != cam.mode.map)
            return;

        double time = player.ins.farm.portal_time_left;
        if (time > 0)
        {
            text_portal_farm_time.gameObject.SetActive(true);
            text_portal_farm_time.text = stringFormat.sec_toTime((int)time);
        }

        else
        {
            text_portal_farm_time.gameObject.SetActive(false);
        }

        // The fill grows as the cooldown runs out: with a 600 s cooldown and 150 s left, the fill
        // is 1 − 0.25 = 0.75.
        img_portal_farm.fillAmount = 1 - Mathf.Clamp01((float)(time / player.ins.farm.portal_time_cool));
        img_portal_farm_glow.gameObject.SetActive(player.ins.farm.portal_isReady);


    }




    private void Update()
    {
        if (Panel.activeSelf)
        {
            // The side arrows hide once the map camera reaches its minimum or maximum position.
            icon_left.SetActive(!cam.ins.map.isMin);
            icon_right.SetActive(!cam.ins.map.isMax);
        }
    }


    public void Click_Portal_Farm()
    {   
        // Portalling to the farm while already there only shows an alert.
        if (player.ins.ship.place_now != player.ins.place.farm.place)
        {
            player.ins.ship.Portal_farm();
        }

        else
        {
            ui.ins.alert.alert("alert_map_portal_same", true);
        }

    }

    public void Click_Portal()
    {
        // Pressing the button again cancels selection mode; entering it prompts the player to pick
        // a destination.
        if (map.ins.state == map.State.portal)
        {
            map.ins.state = map.State.normal;
        }

        else
        {
            map.ins.state = map.State.portal;
            ui.ins.alert.alert("alert_map_portal_select", true);
        }
    }
}
