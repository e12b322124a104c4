/*
 * Loads fish assets from Resources/SO/fish into a list and a name-keyed dictionary, and skips any
 * flagged prevent_load. Set_Dic must run before list or dic is read.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_fish
{
    public List<data_fish_element> list;

    public enum Type
    {
        nor,
        rare,
        boss,
        legend,

        hidden,
        infinite,
    }

    public Dictionary<string, data_fish_element> dic { get; protected set; }

    public void Set_Dic()
    {
        Object[] elements = Resources.LoadAll("SO/fish", typeof(data_fish_element));
        list = new List<data_fish_element>();

        dic = new Dictionary<string, data_fish_element>();
        foreach (data_fish_element item in elements)
        {
            if (item.prevent_load) { continue; }

            list.Add(item);

            // When two assets share a name, dic keeps the first one loaded, while list still holds
            // both.
            if (!dic.ContainsKey(item.name))
            {
                dic.Add(item.name, item);
            }

        }
    }
}
