/*
 * Item asset with an icon, a stackable flag and currency rewards, plus a helper that sums the
 * reward amounts.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class data_item_element : ScriptableObject
{
    public const string PREFIX = "item_";
    

    /// <summary>
    /// Adds num across all rewards whatever their currency, so rewards of 100 and 5 give 105. It
    /// reads reward.Count, so reward must not be null.
    /// </summary>
    public double Get_Reward_NumSum
    {
        get
        {
            if(reward.Count == 0)
            {
                return 0;
            }

            double result = 0d;
            foreach (var item in reward)
            {
                result += item.num;
            }

            return result;
        }
    }

    public string name_noPrefix { get { return name.Replace(PREFIX, string.Empty); } }

    public Sprite icon;
    public List<CurNumPair> reward;
    public ObscuredBool stackable;
}
