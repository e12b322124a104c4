/*
 * Pet panel on the gold page: an activated pet shows level, experience bar and damage bonus,
 * otherwise the disabled panel shows; it is redrawn on each shared UI refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_gold_pet : MonoBehaviour
{
    public GameObject panel_active;
    public GameObject panel_disabled;

    public Text text_pet_lv;
    public Text text_pet_info;
    public Image img_exp;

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
        if (player.ins.pet.isActivated)
        {
            panel_active.SetActive(true);
            panel_disabled.SetActive(false);

            text_pet_lv.text = string.Format("<quad class=\"lv\"> {0}", player.ins.pet.lv);

            // At or past status.overLv_max_now() the bar is drawn full rather than from
            // experience.
            if (player.ins.pet.lv >= player.ins.status.overLv_max_now())
            {
                img_exp.fillAmount = 1f;
            }
            else
            {
                // The ratio is clamped to 0..1, so 30 of 120 exp fills 0.25.
                img_exp.fillAmount = Mathf.Clamp01((float)player.ins.pet.exp / player.ins.pet.exp_need);
            }

            // dps_mult is a multiplier, so 1.25 is shown as a 25 percent bonus.
            text_pet_info.text = stringFormat.get_language("info_pet", (player.ins.pet.dps_mult - 1f) * 100);
        }
        else
        {
            panel_active.SetActive(false);
            panel_disabled.SetActive(true);
        }
    }
}
