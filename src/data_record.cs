/*
 * Loads record assets from Resources and indexes them by asset name; Set_Dic must run before
 * Get_Dic, and on duplicate names the first loaded asset wins.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_record
{
    public Dictionary<string, data_record_element> dic
    {
        get;
        private set;
    }

	public void Set_Dic()
	{
		var arr = Resources.LoadAll("SO/record", typeof(data_record_element));

		dic = new Dictionary<string, data_record_element>();

		foreach (data_record_element element in arr)
		{
			if (!dic.ContainsKey(element.name))
			{
				dic.Add(element.name, element);
			}
		}
	}

    public data_record_element Get_Dic(string name)
    {
        // Unknown names return null.
        if (!dic.ContainsKey(name))
            return null;

        return dic[name];
    }
}
