using System.Linq;
using UnityEngine;

/// <summary>
/// Figures derived from the other parts; nothing is stored.
/// </summary>
public class player_status : MonoBehaviour
{
    // Levels the character, pet, rod and turrets may go past the rank's top fish level.
    public const int OVER_LV = 10;
    // Mana points regained per second.
    public const float MANA_REGEN = 0.5f;
    public const float CRIT_RATE = 0.1f;
    public const float CRIT_MULT = 1f;
    public const float BUFF_MULT = 2f;
    public const int RAMPAGE_MAX_LV = 5;
    public const float SONAR_DISTANCE = 3f;
    public const float SONAR_REACH = 1f;

    private int lv_max_rank { get { return data.ins.setting.Get_lvMax(player.ins.character.rank); } }

    public int overLv_max_now()
    {
        return lv_max_rank + OVER_LV;
    }

    /// <summary>
    /// 1 up to the rank's top level, then falling evenly to 0 at the over-level cap.
    /// </summary>
    public float exp_overLv_penalty
    {
        get { return Mathf.Clamp01(1f - (float)(player.ins.character.lv - lv_max_rank) / OVER_LV); }
    }

    // Finished quest groups, the monuments' amber levels and a bought buff raise gold, exp and balloon rewards.
    private float reward_mult
    {
        get
        {
            float monuments = player.ins.place.dic.Values.Where(x => x.place.type == data_place.Type.monument).Sum(x => x.Get_Stat_Sum());
            return (1f + player.ins.quest_group.Get_Buff_Stat_Sum() + monuments) * (player.ins.www.Check_Buff() ? BUFF_MULT : 1f);
        }
    }

    public float gold_mult { get { return reward_mult * (1f + player.ins.enhance.Get_stat_now("enhance_gold")); } }
    // The farm island's amber level raises the gold farm's harvest.
    public float farm_mult { get { return 1f + player.ins.place.farm.Get_Stat_Sum(); } }
    public float exp_mult { get { return reward_mult * exp_overLv_penalty; } }
    public float mana_regen { get { return MANA_REGEN; } }
    public float crit_rate { get { return CRIT_RATE; } }
    public float crit_mult { get { return CRIT_MULT; } }
    public float balloon_mult { get { return reward_mult; } }
    public int rampage_maxLv { get { return RAMPAGE_MAX_LV; } }

    // The sonar comes with the trace currency that leads to the legend places.
    public bool sonar_enabled { get { return player.ins.currency.trace.element.check_currency_unlocked(); } }
    public float sonar_distance { get { return SONAR_DISTANCE; } }
    public float sonar_reach { get { return SONAR_REACH; } }
}
