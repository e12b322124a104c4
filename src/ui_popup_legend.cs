/*
 * Offers an amber reward for watching an ad while the legend bonus timer is above zero. Update
 * shows the remaining time each frame and moves the popup queue on once the timer is at or below
 * zero. Click shows an ad. Its callback pays the amber only if the timer is still running, then
 * zeroes the timer so the reward cannot be claimed twice.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_legend : MonoBehaviour
{
    public const int POTION_NUM = 2;

    private double num_amber;
    private Vector3 effect_pos;

    public Text text_popup_legend_amber;
    public Text text_popup_legend_time;
    public Text text_popup_legend_button;

    public void Open(double num_amber, Vector3 effect_pos)
    {
        gameObject.SetActive(true);
        this.num_amber = num_amber;
        this.effect_pos = effect_pos;

        text_popup_legend_button.text = stringFormat.get_language("popup_legend_button_ads");
        text_popup_legend_amber.text = stringFormat.get_language("popup_legend_amber", stringFormat.bigNum_toString(num_amber));
        // Calling Update directly fills in the time text on the opening frame.
        Update();
    }

    void Update()
    {
        if(game.ins.fish.time_legend_bonus > 0.0f)
        {
            // The "f0" format shows the remaining time rounded to whole units.
            text_popup_legend_time.text = stringFormat.get_language("popup_legend_time", game.ins.fish.time_legend_bonus.ToString("f0"));
        }
        else
        {
            ui.ins.popup.Next();
        }
    }

    public void Click()
    {
        addon.ins.ads.Show(() =>
        {
            // The timer can run out while the ad plays, so it is checked again before paying.
            if(game.ins.fish.time_legend_bonus > 0.0f)
            {
                player.ins.currency.amber.Add(num_amber, effect_pos);
                game.ins.fish.time_legend_bonus = 0.0f;
            }
        });
    }
}
