/*
 * Group of hidden entries, found by scanning data.ins.hidden.elements for entries whose group is
 * this asset.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class data_hidden_group : ScriptableObject
{
    public string name_withoutPrefix { get { return name.Replace("hidden_group_", string.Empty); } }

    public ObscuredFloat num_mult_inGroup;

    public List<data_hidden_element> elements { get { return data.ins.hidden.elements.Where(el => el.group == this).ToList(); } }

    /// <summary>
    /// Keeps entries whose rank is at most the given rank. Example: ranks 1, 3 and 5 with rank 3
    /// keep the first two.
    /// </summary>
    public List<data_hidden_element> elements_canUse(int rank) { return data.ins.hidden.elements.Where(el => el.group == this && el.rank <= rank).ToList(); }
}
