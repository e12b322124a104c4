using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Global balance settings: the turrets, the start position, rank gates, and the level tables
/// (fish level range per rank, fish life, gold, exp and damage per level) as bases and factors.
/// </summary>
[Serializable]
public class data_setting : ScriptableObject
{
    public data_setting_turret[] turret;
    public Vector2 default_position;

    public ObscuredDouble skill_potion_mana;
    public ObscuredFloat portal_need_mana_rate;
    public ObscuredInt portal_rank;
    public ObscuredInt rampage_need_rank;
    public ObscuredInt mastery_need_rank;
    public ObscuredInt amber_need_rank;
    public ObscuredInt exp_lvDiff_max;
    public ObscuredFloat place_special_002_rate;

    // Fish level range per rank: base + per_rank * rank.
    public ObscuredInt lvMin_base;
    public ObscuredInt lvMin_per_rank;
    public ObscuredInt lvMax_base;
    public ObscuredInt lvMax_per_rank;

    // Per level values: base * mult^lv.
    public ObscuredDouble fish_life_base;
    public ObscuredFloat fish_life_mult;
    public ObscuredDouble gold_base;
    public ObscuredFloat gold_mult;
    public ObscuredFloat exp_base;
    public ObscuredFloat exp_mult;
    public ObscuredDouble dps_base;
    public ObscuredFloat dps_mult;

    public int Get_lvMin(int rank)
    {
        return (int)lvMin_base + (int)lvMin_per_rank * rank;
    }

    public int Get_lvMax(int rank)
    {
        return (int)lvMax_base + (int)lvMax_per_rank * rank;
    }

    /// <summary>
    /// Damage per second a fish of this level takes to beat.
    /// </summary>
    public double Get_fish_life_base(int lv)
    {
        return (double)fish_life_base * Math.Pow((float)fish_life_mult, lv);
    }

    public double Get_gold(int lv)
    {
        return (double)gold_base * Math.Pow((float)gold_mult, lv);
    }

    /// <summary>
    /// A fish more than exp_lvDiff_max levels below the character gives no exp.
    /// </summary>
    public float Get_exp(int fishLv, int charLv)
    {
        if (charLv - fishLv > (int)exp_lvDiff_max) return 0f;
        return (float)exp_base * Mathf.Pow((float)exp_mult, fishLv);
    }

    public double Get_dps_base(int lv)
    {
        return (double)dps_base * Math.Pow((float)dps_mult, lv);
    }
}
