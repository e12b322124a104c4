/*
 * Loads item assets from Resources/SO/item. Get_element matches the full asset name when
 * withPrefix is true, or the name with item_ removed when it is false, and returns null when
 * nothing matches.
 */
using System.Collections.Generic;
using System.Linq;

public class data_item
{
    public List<data_item_element> list { get; private set; }

    public void Load()
    {
        list = UnityEngine.Resources.LoadAll("SO/item", typeof(data_item_element)).Cast<data_item_element>().ToList();
    }

    public data_item_element Get_element(string name, bool withPrefix)
    {
        // A null or empty name returns null without searching.
        if(string.IsNullOrEmpty(name))
        {
            return default(data_item_element);
        }
        
        if (withPrefix)
        {
            return list.Where(item => item.name == name)
                .FirstOrDefault();
        }
        else
        {
            return list.Where(item => item.name_noPrefix == name)
                .FirstOrDefault();
        }
    }
}
