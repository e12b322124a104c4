/*
 * Relic asset with a level cap, a rank requirement, a stat multiplier and a geometric cost curve.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

[System.Serializable]
public class data_relic_element : ScriptableObject
{
    public string info;

    public Sprite icon;

    public ObscuredInt lv_max;

    public ObscuredInt need_rank;
    public ObscuredInt need_base;
    public ObscuredFloat need_mult;

    public ObscuredFloat stat_mult;

    public ItemNumPair needItem;

    public int Get_needNum(int lv_now)
    {
        // Cost is need_base times need_mult raised to the current level, rounded up; base 10,
        // multiplier 1.5 and level 2 give 22.5, which becomes 23.
        return (int)Math.Ceiling((int)need_base * Math.Pow((float)need_mult, lv_now));
    }

    public string name_withoutPrefix
    {
        get
        {
            return this.name.Replace("relic_", string.Empty);
        }
    }
}
