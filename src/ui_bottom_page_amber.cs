/*
 * Bottom page for amber: it redraws the essence block on each shared UI refresh event, polls farm
 * progress every frame, and shows the amber total on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_amber : ui_win_base
{
    public GameObject obj_essence;

    public Image img_farm;
    public Image img_farm_glow;

    void OnEnable()
    {
        //trigger
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) { Refresh_UI(); }
    }
    void OnDisable()
    {
        //trigger
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    void Refresh_UI()
    {
        obj_essence.SetActive(player.ins.currency.essence.element.check_currency_unlocked());
    }

    void Update()
    {
        // Fill is the ratio of the farm's needed time to its maximum, set every frame rather than
        // on refresh events.
        img_farm.fillAmount = (float)(player.ins.farm.reward_time_need / player.ins.farm.reward_time_max);
        img_farm_glow.gameObject.SetActive(player.ins.farm.reward_isFull);
    }

    public void Click_Amber()
    {
        // The n0 format groups digits, so 12345 amber reads as 12,345 under a culture that uses
        // commas.
        ui.ins.alert.alert("alert_print", true,string.Format("<quad class=\"amber\"> {0:n0}", player.ins.currency.amber.num));
    }
}
