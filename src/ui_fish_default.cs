/*
 * Fish panel for normal fights: Refresh sets the name, level, type badge and charge icon for the
 * hooked fish and empties the bars. During a fight, Update animates the life, timer, tps and dps
 * readouts each frame. The life bar colour comes from the charge gauge's gradient at the fish's
 * level, so it depends on ui_center_charge's last refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_fish_default : MonoBehaviour
{
    public HyperText text_fish_name;
    public HyperText text_fish_life;
    public HyperText text_time;
    public HyperText text_tps;
    public HyperText text_dps;

    public Image icon_charge;
    public Image img_fish_type;

    public Image bar_fish_life;
    public Image bar_tps;

    public Sprite sprite_normal;
    public Sprite sprite_rare;
    public Sprite sprite_boss;

    public RectTransform icon_time;
    private float life_width;

    private void Awake()
    {
        // Bar width is read once here and used to place the timer icon.
        life_width = bar_fish_life.rectTransform.rect.width;
    }

    public void Refresh()
    {
        text_fish_name.text = string.Format("{0} <leafgreen><size=10>Lv.{1}</size></leafgreen>", stringFormat.get_language(game.ins.fish.fish.name), game.ins.fish.lv);

        // Only non-normal fish show the charge icon; rank_add picks the boss sprite over the
        // charge-fish one.
        icon_charge.gameObject.SetActive(game.ins.fish.fish.type != data_fish.Type.nor);
        if (game.ins.fish.rank_add)
            icon_charge.sprite = data.ins.sprite.dic["map_boss"];
        else
            icon_charge.sprite = data.ins.sprite.dic["map_charge_fish"];

        // Bars start empty so Update's easing fills them up from zero.
        bar_fish_life.fillAmount = 0;
        bar_tps.fillAmount = 0;

        switch (game.ins.fish.fish.type)
        {
            case data_fish.Type.nor:
                img_fish_type.sprite = sprite_normal;
                break;
            case data_fish.Type.rare:
                img_fish_type.sprite = sprite_rare;
                break;
            case data_fish.Type.boss:
                img_fish_type.sprite = sprite_boss;
                break;
        }
    }

    private void Update()
    {
        if (game.ins.state_now == game.state.fight)
        {
            text_fish_life.text = stringFormat.bigNum_toString(game.ins.life_left);
            // Eases toward remaining life over total life, covering deltaTime * 20 of the gap each
            // frame.
            bar_fish_life.fillAmount = Mathf.Lerp(bar_fish_life.fillAmount, (float)(game.ins.life_left / game.ins.fish.life), Time.deltaTime * 20f);
            // Uses the range and band the charge gauge last computed.
            bar_fish_life.color = ui.ins.center.charge.Get_Color(ui.ins.center.charge.Get_Rate(game.ins.fish.lv));

            text_time.text = Mathf.FloorToInt(game.ins.time_left).ToString();
            // Timer icon x is the fraction of time left times bar width; 30 of 60 seconds on a
            // 200-wide bar gives 100.
            icon_time.anchoredPosition = new Vector2(game.ins.time_left / game.ins.fish.time * life_width, 0);

            bar_tps.fillAmount = Mathf.Lerp(bar_tps.fillAmount, game.ins.tps_rate, Time.deltaTime * 10f);
            text_tps.text = string.Format("{0} / s", game.ins.tps);

            // Average DPS is damage dealt over elapsed time; at the very start, before any time
            // has passed, it shows 0.
            float time_spent = game.ins.fish.time - game.ins.time_left;
            text_dps.text = stringFormat.bigNum_toString(time_spent > 0 ? (game.ins.fish.life - game.ins.life_left) / time_spent : 0);
        }
    }
}
