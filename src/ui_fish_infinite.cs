/*
 * Fish panel for the infinite mode, where life is shown within the current stage rather than
 * overall. Refresh empties the bars, and Update, during a fight, shows the current level, life,
 * timer, tps and a dps figure.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_fish_infinite : MonoBehaviour
{
    public HyperText text_fish_name;
    public HyperText text_fish_life;
    public HyperText text_time;
    public HyperText text_tps;
    public HyperText text_dps;

    public Image bar_fish_life;
    public Image bar_tps;

    public RectTransform icon_time;
    private float life_width;

    public Color color_min;
    public Color color_max;

    private void Awake()
    {
        life_width = bar_fish_life.rectTransform.rect.width;
    }

    public void Refresh()
    {
        bar_fish_life.fillAmount = 0;
        bar_tps.fillAmount = 0;
    }

    private void Update()
    {
        if (game.ins.state_now == game.state.fight)
        {
            // The name is rebuilt each frame because lv_now can change during the fight.
            text_fish_name.text = string.Format("{0} <leafgreen><size=10>Lv.{1}</size></leafgreen>", stringFormat.get_language(game.ins.fish.fish.name), game.ins.fish_infinite.lv_now);

            text_fish_life.text = stringFormat.bigNum_toString(game.ins.life_left);
            // Fill is life_left's position between the previous and current stage targets; targets
            // 100 and 500 with 300 left give 0.5.
            bar_fish_life.fillAmount = Mathf.Lerp(bar_fish_life.fillAmount, (float)((game.ins.life_left - game.ins.fish_infinite.life_target_rate_before) / (game.ins.fish_infinite.life_target_rate - game.ins.fish_infinite.life_target_rate_before)) , Time.deltaTime * 15f);
            // The colour follows the eased fill from color_min to color_max.
            bar_fish_life.color = Color.Lerp(color_min, color_max, bar_fish_life.fillAmount);

            text_time.text = Mathf.FloorToInt(game.ins.time_left).ToString();
            icon_time.anchoredPosition = new Vector2(game.ins.time_left / game.ins.fish.time * life_width, 0);

            bar_tps.fillAmount = Mathf.Lerp(bar_tps.fillAmount, game.ins.tps_rate, Time.deltaTime * 10f);
            text_tps.text = string.Format("{0} / s", game.ins.tps);
            // The shown value is life_left divided by the seconds elapsed.
            text_dps.text = stringFormat.bigNum_toString(game.ins.life_left / (game.ins.fish.time - game.ins.time_left));
        }
    }
}
