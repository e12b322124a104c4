/*
 * Loads NPC assets from Resources/SO/npc into a list and a name-keyed dictionary. Set_Dic must run
 * before Get_Dic or Get_Default is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_npc
{
    public List<data_npc_element> list;

    public Dictionary<string, data_npc_element> dic { get; protected set; }

    public void Set_Dic()
    {
        Object[] elements = Resources.LoadAll("SO/npc", typeof(data_npc_element));
        list = new List<data_npc_element>();

        dic = new Dictionary<string, data_npc_element>();
        foreach (data_npc_element item in elements)
        {
            list.Add(item);

            // When names are duplicated, dic keeps the first asset loaded, while list keeps all of
            // them.
            if (!dic.ContainsKey(item.name))
            {
                dic.Add(item.name, item);
            }

        }
    }

    /// <summary>
    /// Unknown names return null instead of throwing, which lets callers fall back to Get_Default.
    /// </summary>
    public data_npc_element Get_Dic(string name)
    {
        if (dic.ContainsKey(name))
        {
            return dic[name];
        }
        else { return null; }
    }

    /// <summary>
    /// npc_default
    /// npc가 없을 때 쓰는 예외 npc
    /// </summary>
    public data_npc_element Get_Default { get { return Get_Dic("npc_default"); } }
}
