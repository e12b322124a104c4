/*
 * Loads place assets from Resources/SO/place. list holds every asset, including those flagged
 * prevent_load, while dic holds only the unflagged ones by name.
 */
using System.Collections.Generic;
using System.Linq;

public class data_place
{
    public enum Type
    {
        harbor,
        field,
        special,
        monument,
        legend,

        farm,
    }

    public List<data_place_element> list { get; private set; }
    public Dictionary<string, data_place_element> dic { get; private set; }

    public void Set_Dic()
    {
        list = UnityEngine.Resources.LoadAll("SO/place", typeof(data_place_element)).Cast<data_place_element>().ToList();

        dic = new Dictionary<string, data_place_element>();
        foreach (data_place_element item in list)
        {
            if (item.prevent_load) { continue; }

            // When names are duplicated, dic keeps the first asset loaded.
            if (!dic.ContainsKey(item.name))
            {
                dic.Add(item.name, item);
            }
        }
    }
}
