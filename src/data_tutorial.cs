/*
 * Indexes tutorial assets by name and selects the ones that pop up when the player reaches a rank.
 * Set_Dic must run before any lookup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class data_tutorial
{
    public Dictionary<string, data_tutorial_element> dic { get; private set; }

    public void Set_Dic()
    {
        var all_asset = Resources.LoadAll("SO/tutorial", typeof(data_tutorial_element)).ToList();
        dic = new Dictionary<string, data_tutorial_element>();
        foreach (data_tutorial_element tutorial in all_asset)
        {
            if (!dic.ContainsKey(tutorial.name))
                dic.Add(tutorial.name, tutorial);
        }
        // Rebuilds the dictionary from the entries sorted by their order field.
        dic = dic.OrderBy((item) => item.Value.order).ToDictionary((v) => v.Key, (v) => v.Value);
    }

    public GameObject Get_Dic(string name)
    {
        // Unknown names return null instead of throwing.
        if (!dic.ContainsKey(name))
            return null;
        return dic[name].prefab;
    }

    public List<data_tutorial_element> Get_Reached_Rank_Tutorial(int rank_reached)
    {
        // Keeps only rank-triggered tutorials set for exactly this rank whose target dimension
        // matches the player's current one.
        return dic.Values.Where(item => item.activate_on_rank_reached && item.popup_rank == rank_reached && item.popup_in_right_dimension).OrderBy(item => item.popup_rank).ToList();
    }
}
