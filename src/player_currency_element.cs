using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One wallet entry: the amount, between the data's min and max, and the total ever spent.
/// </summary>
public class player_currency_element
{
    public player_currency_element(string key, double num, double num_used)
    {
        element = data.ins.currecny.Get_Dic(key);
        this.num = num;
        this.num_used = num_used;
    }

    public data_currency_element element { get; private set; }
    public ObscuredDouble num { get; private set; }
    public ObscuredDouble num_used { get; private set; }

    public bool isFull { get { return num >= element.max; } }

    public void Reset()
    {
        num = element.init;
        num_used = 0;
    }

    public bool Can_Add(double num)
    {
        return this.num + num <= element.max;
    }

    // Whatever passes max is cut off.
    public void Add(double num, Vector3? effect_pos, bool isWorldPos)
    {
        this.num = Math.Min(this.num + num, element.max);
        if (effect_pos.HasValue) ui.Effect(element, num, effect_pos.Value, isWorldPos);
    }
    public void Add(double num, Vector3 effect_pos) { Add(num, effect_pos, false); }
    public void Add(double num) { Add(num, null, false); }
    public void Add() { Add(1); }

    /// <summary>
    /// What fits goes into the wallet; otherwise it is mailed with the given text.
    /// </summary>
    public void Add_Mail(double num, Vector3? effect_pos, bool isWorldPos, string overflow)
    {
        if (Can_Add(num)) Add(num, effect_pos, isWorldPos);
        else player.ins.mail.Add(new CurNumPair(element, num), overflow);
    }

    public bool Can_Use(double num)
    {
        return this.num - num >= element.min;
    }
    public bool Can_Use() { return Can_Use(1); }

    public void Use(double num)
    {
        this.num -= num;
        num_used += num;
    }
    public void Use() { Use(1); }

    public string toStringFormat(bool withIcon)
    {
        return element.toStringFormat(num, withIcon);
    }
}
