/*
 * Skill page: mana text and bar are polled every frame once player data is loaded, the potion
 * count updates on the shared refresh event, and the potion button asks for confirmation before
 * using one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_skill : MonoBehaviour
{
    public Text text_mana;
    public Text text_potion;

    public Image bar_mana;

    void OnEnable()
    {
        //trigger
        Refresher.UI.AddListener(Refresh);

        if (player.isLoaded) { Refresh(); }
    }
    void OnDisable()
    {
        //trigger
        Refresher.UI.RemoveListener(Refresh);
    }
    void Refresh()
    {
        text_potion.text = player.ins.currency.potion.num.ToString();
    }

    void Update()
    {
        if (!player.isLoaded) { return; }

        // Mana is floored for display, so 12.7 of 50 reads "12 / 50", while the bar uses the
        // unfloored ratio.
        text_mana.text = string.Format("{0} / {1}",System.Math.Floor((double)player.ins.currency.mana.num), player.ins.currency.mana.element.max);
        bar_mana.fillAmount = (float)((double)player.ins.currency.mana.num / (double)player.ins.currency.mana.element.max);
    }

    public void Click_PotionUse()
    {
        // Without at least one usable potion only an alert is shown; the warning text carries the
        // floored skill_potion_mana setting.
        if (player.ins.currency.potion.Can_Use(1d))
        {
            ui.ins.warning.Add("warning_potionUse", "continue", "cancel",
            delegate ()
            {
                //①
                player.ins.skill.Use_Potion();

                return;
            },
            string.Format("{0}", System.Math.Floor(data.ins.setting.skill_potion_mana)));
        }
        else
        {
            ui.ins.alert.alert("alert_no_potion", true);
        }
    }
}
