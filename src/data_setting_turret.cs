/*
 * Per-turret settings entry with attack, damage and gold cost parameters.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

[System.Serializable]
public class data_setting_turret
{
    public ObscuredFloat attack_term;
    public ObscuredInt attack_split;
    public ObscuredFloat dps_base;
    public ObscuredFloat dps_mult;
    public ObscuredInt need_rank;

    public ObscuredFloat gold_base;
    public ObscuredFloat gold_mult;

    public double gold_need(int lv)
    {
        // Scales the shared gold curve for the level by gold_base times gold_mult raised to the
        // power of lv.
        return data.ins.setting.Get_gold(lv) * ((float)gold_base * Mathf.Pow((float)gold_mult, lv));
    }

    public data_enhance_element enhance;

    public Sprite icon;

    public int no
    {
        get
        {
            // The turret's index in the settings array, or -1 if this entry is not in it.
            return Array.IndexOf(data.ins.setting.turret, this);
        }
    }
}
