/*
 * Loads skill assets from Resources into both a list and a name-keyed dictionary, with shortcuts
 * for three named skills; Set_Dic must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_skill
{
    public Dictionary<string, data_skill_element> dic
    {
        get;
        protected set;
    }
    public List<data_skill_element> list;

	public void Set_Dic()
	{
		var arr = Resources.LoadAll("SO/skill", typeof(data_skill_element));

        list = new List<data_skill_element>();

        dic = new Dictionary<string, data_skill_element>();

		foreach (data_skill_element element in arr)
		{
            // The list keeps every loaded asset, including duplicate names, while the dictionary
            // keeps only the first asset of each name.
            list.Add(element);

			if (!dic.ContainsKey(element.name))
			{
				dic.Add(element.name, element);
			}
		}
	}

    public data_skill_element Get_Dic(string name)
    {
        if(dic.ContainsKey(name))
        {
            return dic[name];
        }

        return null;
    }

    public data_skill_element fish
    {
        get
        {
            // The shortcuts take the full prefixed asset name and return null when that skill is
            // absent.
            return Get_Dic("skill_fish");
        }
    }

    public data_skill_element speed
    {
        get
        {
            return Get_Dic("skill_speed");
        }
    }

    public data_skill_element haste
    {
        get
        {
            return Get_Dic("skill_haste");
        }
    }
}
