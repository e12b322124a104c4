/*
 * Indexes the currency assets from Resources/SO/currency by asset name. Set_Dic must run before
 * any lookup, because dic is null until then. Get_Dic returns null for an unknown name. The named
 * properties index the dictionary directly with fixed cur_ names, so a missing asset throws
 * KeyNotFoundException instead of returning null.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class data_currency
{
    public Dictionary<string, data_currency_element> dic { get; private set; }
    /// <summary>
    /// Each call builds a new dictionary, replacing any earlier one.
    /// </summary>
    public void Set_Dic()
    {
        var resources = Resources.LoadAll("SO/currency", typeof(data_currency_element));
        dic = new Dictionary<string, data_currency_element>();

        foreach (data_currency_element e in resources)
        {
            // When two assets share a name, the first one loaded is kept and the later one is
            // skipped silently.
            if (!dic.ContainsKey(e.name))
            {
                dic.Add(e.name, e);
            }
        }
    }
    /// <summary>
    /// This is the lookup that tolerates missing entries; use it when a name may not exist.
    /// </summary>
    public data_currency_element Get_Dic(string name)
    {
        if (!dic.ContainsKey(name))
        {
            return null;
        }
        return dic[name];
    }

    public data_currency_element diamond
    {
        get
        {
            return dic["cur_diamond"];
        }
    }
    public data_currency_element potion
    {
        get
        {
            return dic["cur_potion"];
        }
    }
    public data_currency_element autosell
    {
        get
        {
            return dic["cur_autosell"];
        }
    }
    public data_currency_element gem
    {
        get
        {
            return dic["cur_gem"];
        }
    }
    public data_currency_element gold
    {
        get
        {
            return dic["cur_gold"];
        }
    }
    public data_currency_element buff
    {
        get
        {
            return dic["cur_buff"];
        }
    }
    public data_currency_element amber
    {
        get
        {
            return dic["cur_amber"];
        }
    }
    public data_currency_element dimension
    {
        get
        {
            return dic["cur_dimension"];
        }
    }
    public data_currency_element mastery
    {
        get
        {
            return dic["cur_mastery"];
        }
    }
    public data_currency_element mana
    {
        get
        {
            return dic["cur_mana"];
        }
    }
    public data_currency_element essence
    {
        get
        {
            return dic["cur_essence"];
        }
    }
    public data_currency_element trace
    {
        get
        {
            return dic["cur_trace"];
        }
    }
    public data_currency_element vip
    {
        get
        {
            return dic["cur_vip"];
        }
    }
}
