/*
 * Draws the charge gauge: a one-pixel-wide gradient texture colours the level range for the
 * player's rank, a fill tracks the current charge each frame, and a marker shows where the fish's
 * level sits. Refresh_UI recomputes the range, the band around the player's level and the texture.
 * Refresh_UI_Pingpong reacts to game-state changes, either starting a coroutine that sweeps the
 * marker up and down while waiting or fixing it at the hooked fish's level. Update eases the
 * marker toward the shared fishLv_target, and Get_Color and Get_Rate serve other panels using
 * whatever Refresh_UI last set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ui_center_charge : MonoBehaviour
{
    public Image img_charge;

    public Image img_icon;

    public Text text_lvMax;
    public Text text_lvMin;

    public GameObject icon_isNew;

    public Color color_min; //처음 시작 색
    public Color color_mid; //중앙 색
    public Color color_mid_max; //채우기 시 목표 색
    public Color color_max; //최고 색

    /// <summary>
    /// Level range for the rank (min, max), the player's level (mid) and the span max - min; set by
    /// Refresh_UI and read by Get_Rate and Get_Color.
    /// </summary>
    private int min;
    private int mid;
    private int max;
    private int rank;
    private int all;

    /// <summary>
    /// Edges of the band around the player's level: mid_min is mid - mid_down, mid_max is mid +
    /// mid_up.
    /// </summary>
    private int mid_min;
    private int mid_max;

    /// <summary>
    /// The band points as fractions of the range; with min 10, max 50, mid 30, mid_down 5 and
    /// mid_up 8 they are 0.375, 0.5 and 0.7.
    /// </summary>
    private float min_mid_rate;
    private float mid_rate;
    private float mid_max_rate;

    private Texture2D texture;
    private Sprite sprite;
    /// <summary>
    /// Height in pixels of the gradient texture, read in Awake; each pixel row covers
    /// 1/texture_resolution of the range.
    /// </summary>
    public int texture_resolution;

    public RectTransform trans_base;
    public RectTransform trans_fishLv;

    /// <summary>
    /// Cleared by Refresh_Init so the next Refresh_UI_Pingpong re-applies the marker state even
    /// when the game state has not changed.
    /// </summary>
    private bool initialized;

    private void Awake()
    {
        // Clamp keeps the bottom and top rows from blending into each other when the sprite is
        // sampled at its edges.
        texture = new Texture2D(1, texture_resolution);
        texture.wrapMode = TextureWrapMode.Clamp;
        Refresher.UI.AddListener(Refresh_UI);
        Refresher.UI.AddListener(Refresh_UI_Pingpong);
        Refresher.Initiate.AddListener(Refresh_Init);
    }

    private void Update()
    {
        // Skips all drawing until the player's data is loaded.
        if (!player.isLoaded)
            return;

        img_charge.fillAmount = game.ins.charge_now;

        Update_fishLv();
    }

    public void Refresh_Init()
    {
        initialized = false;
    }

    /// <summary>
    /// Redraws the gradient sprite each UI refresh, because the level range and the band around
    /// the player's level change with rank, level and damage.
    /// </summary>
    public void Refresh_UI()
    {
        rank = (int)player.ins.character.rank;
        min = data.ins.setting.Get_lvMin(rank); //최저 레벨
        max = data.ins.setting.Get_lvMax(rank); //현재 지역 창의 레벨
        mid = (int)player.ins.character.lv; //내 렙
        all = max - min; //차이

        // mid_up reads mid and max, so both must already be assigned above this line.
        mid_min = mid - mid_down; //내 렙은 좀 빼줌
        mid_max = mid + mid_up; //물고기 렙은 더 많이 깎임
        min_mid_rate = (float)(mid_min - min) / (float)all;
        mid_rate = (float)(mid - min) / (float)all;
        mid_max_rate = (float)(mid_max - min) / (float)all;

        // The sprite is made once; later calls redraw its texture in place.
        for (int i = 0; i < texture_resolution; i++)
            texture.SetPixel(0, i, Get_Color((float)i / (float)texture_resolution));
        // Apply uploads the rows; row i gets the colour at rate i / texture_resolution, so with
        // 100 rows row 50 shows rate 0.5 and the top row 0.99.
        texture.Apply();
        Rect rect = new Rect(0.0f, 0.0f, texture.width, texture.height);
        if (sprite == null)
            sprite = Sprite.Create(texture, rect, new Vector2(0.5f, 0.5f), 100f);
        img_charge.sprite = sprite;

        text_lvMax.text = max.ToString();
        text_lvMin.text = min.ToString();
    }

    public void Refresh_UI_Pingpong()
    {
        // Runs only when the game state differs from the last one handled, or after Refresh_Init;
        // state_now records what was handled.
        if (initialized == false || state_now != game.ins.state_now)
        {
            state_now = game.ins.state_now;
            if (state_now == game.state.wait)
            {
                trans_fishLv.gameObject.SetActive(true);
                // While waiting the coroutine sweeps the marker, and it ends by itself once the
                // state leaves wait.
                StartCoroutine(IE_fishLv_PingPong());
            }
            else if (state_now == game.state.found || state_now == game.state.fight || state_now == game.state.fightDone || state_now == game.state.initiate)
            {
                trans_fishLv.gameObject.SetActive(true);
                // The fish's level rate is capped at the current charge, then kept between 3% and
                // 97% of the base height; e.g. rate 0.8, charge 0.6 and height 200 give a target
                // of 120.
                fishLv_target = trans_base.rect.height * Mathf.Clamp(Mathf.Clamp(Get_Rate(game.ins.fish.lv), 0, game.ins.charge_now), 0.03f, 0.97f);
                // The new-fish icon needs a fish without auto support and mastery_auto of at least
                // 2.
                icon_isNew.SetActive(!game.ins.fish.canAuto && player.ins.mastery.dic["mastery_auto"] >= 2);
            }
            else
            {
                // Other states, such as idle and done, hide both the marker and the icon.
                trans_fishLv.gameObject.SetActive(false);
                icon_isNew.SetActive(false);
            }
            initialized = true;
        }
    }

    IEnumerator IE_fishLv_PingPong()
    {
        float rate = 0;
        trans_fishLv.anchoredPosition = new Vector3(0, 0);
        while (game.ins.state_now == game.state.wait)
        {
            // rate grows by one third per second and PingPong bounces it between 0 and charge_now,
            // so at full charge the marker rises in 3 seconds and falls in 3 more.
            rate += Time.deltaTime / 3f;
            fishLv_target = trans_base.rect.height * Mathf.Clamp(Mathf.PingPong(rate, game.ins.charge_now), 0.03f, 0.97f);
            yield return null;
        }
    }

    private void Update_fishLv()
    {
        // The marker moves only while some charge exists; each frame it covers deltaTime * 8 of
        // the remaining gap, an eased approach.
        if (game.ins.charge_now > 0)
        {
            if (trans_fishLv.anchoredPosition.y != fishLv_target)
                trans_fishLv.anchoredPosition = new Vector3(0, Mathf.Lerp(trans_fishLv.anchoredPosition.y, fishLv_target, Time.deltaTime * 8f));
        }
    }

    /// <summary>
    /// Maps a fraction of the level range to a colour in linear pieces: color_min up to
    /// min_mid_rate, rising to a blend at mid_rate, then to color_mid_max at mid_max_rate, then to
    /// color_max at 1.
    /// </summary>
    public Color Get_Color(float rate)
    {
        Color result = Color.white;
        // now moves from color_mid toward color_min as exp_overLv_penalty drops: penalty 1 gives
        // color_mid, penalty 0 gives color_min.
        Color now = Color.Lerp(color_mid, color_min, 1 - player.ins.status.exp_overLv_penalty);
        if (rate <= mid_rate)
        {
            // Each equality check returns the segment's start colour directly; below min_mid_rate
            // the factor is negative and Color.Lerp clamps it, so the result stays color_min.
            if (rate - min_mid_rate == 0)
                result = color_min;
            else
                result = Color.Lerp(color_min, now, (rate - min_mid_rate) / (mid_rate - min_mid_rate));
        }
        else if (rate <= mid_max_rate)
        {
            // With rates 0.375, 0.5 and 0.7, rate 0.6 gives factor (0.6 - 0.5) / (0.7 - 0.5) =
            // 0.5, halfway from now to color_mid_max.
            if (rate - mid_rate == 0)
                result = now;
            else
                result = Color.Lerp(now, color_mid_max, (rate - mid_rate) / (mid_max_rate - mid_rate));
        }
        else
        {
            if (rate - mid_max_rate == 0)
                result = color_mid_max;
            else
                result = Color.Lerp(color_mid_max, color_max, (rate - mid_max_rate) / (1 - mid_max_rate));
        }
        return result;
    }

    /// <summary>
    /// Levels above the player's that still count as reachable, scaled by where the estimated
    /// damage output falls between the base fish life at the player's level and at the range
    /// maximum.
    /// </summary>
    int mid_up
    {
        get
        {
            // Base damage is scaled by 7/5, each turret's damage at its own level is added, then
            // the total is raised by the expected crit bonus; crit rate 0.2 and multiplier 2 give
            // x1.4.
            double mydps = player.ins.character.dps_total / 5 * 7;
            foreach (player_turret pt in player.ins.turret)
                mydps += pt.dps((int)pt.lv);
            mydps *= 1 + player.ins.status.crit_rate * player.ins.status.crit_mult;

            double fishlife_min = data.ins.setting.Get_fish_life_base(mid);
            double fishlife_max = data.ins.setting.Get_fish_life_base(max);
            // Damage halfway between the two lives, with mid 30 and max 50, gives fishRate 0.5 and
            // 10 levels; damage below the lower life gives 0 levels.
            double fishRate = (mydps - fishlife_min) / (fishlife_max - fishlife_min);
            if (fishRate < 0) fishRate = 0;
            return (int)((max - mid) * fishRate);
        }
    }

    int mid_down
    {
        // The band below the player's level is a fixed setting, not derived from damage.
        get { return data.ins.setting.exp_lvDiff_max; }
    }

    /// <summary>
    /// Not clamped: with min 10 and max 50, level 20 gives 0.25, and levels outside the range give
    /// values below 0 or above 1.
    /// </summary>
    public float Get_Rate(int lv)
    {
        return ((float)(lv - min) / (float)all);
    }

    #region FishLv_PingPong

    /// <summary>
    /// Last game state handled by Refresh_UI_Pingpong, and the y position in pixels that
    /// Update_fishLv eases the marker toward.
    /// </summary>
    private game.state state_now;
    private float fishLv_target;

    #endregion
}
