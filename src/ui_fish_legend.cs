/*
 * Fish panel for legend fights, built like the infinite panel: life is shown within the band
 * between the previous and current stage targets and coloured from color_min to color_max,
 * alongside level, timer, tps, dps and the amber count.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_fish_legend : MonoBehaviour
{
    public HyperText text_fish_name;
    public HyperText text_fish_life;
    public HyperText text_time;
    public HyperText text_tps;
    public HyperText text_dps;
    public HyperText text_amber;

    public Image bar_fish_life;
    public Image bar_tps;

    public RectTransform icon_time;
    private float life_width;

    public Color color_min;
    public Color color_max;

    private void Awake()
    {
        // Width cached at Awake and used to position the timer icon.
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
            // Rebuilt every frame to follow lv_now.
            text_fish_name.text = string.Format("{0} <leafgreen><size=10>Lv.{1}</size></leafgreen>", stringFormat.get_language(game.ins.fish.fish.name), game.ins.fish_legend.lv_now);

            text_fish_life.text = stringFormat.bigNum_toString(game.ins.life_left);
            // Targets 100 and 500 with 300 life left give a fill of 0.5.
            bar_fish_life.fillAmount = Mathf.Lerp(bar_fish_life.fillAmount, (float)((game.ins.life_left - game.ins.fish_legend.life_target_rate_before) / (game.ins.fish_legend.life_target_rate - game.ins.fish_legend.life_target_rate_before)), Time.deltaTime * 15f);
            bar_fish_life.color = Color.Lerp(color_min, color_max, bar_fish_life.fillAmount);

            text_time.text = Mathf.FloorToInt(game.ins.time_left).ToString();
            icon_time.anchoredPosition = new Vector2(game.ins.time_left / game.ins.fish.time * life_width, 0);

            bar_tps.fillAmount = Mathf.Lerp(bar_tps.fillAmount, game.ins.tps_rate, Time.deltaTime * 10f);
            text_tps.text = string.Format("{0} / s", game.ins.tps);
            text_dps.text = stringFormat.bigNum_toString(game.ins.life_left / (game.ins.fish.time - game.ins.time_left));

            // The amber count is refreshed each frame during the fight.
            text_amber.text = stringFormat.bigNum_toString(game.ins.fish_legend.amber_num);
        }
    }
}
