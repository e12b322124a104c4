using System.Collections.Generic;
using SimpleJSON_Ex;

/// <summary>
/// Item counts, one pair per item. Saved as [{"item": name without item_, "num": n}, ...].
/// </summary>
[System.Serializable]
public class ItemNumPair_List
{
    public List<ItemNumPair> lists = new List<ItemNumPair>();

    public ItemNumPair_List() { }

    public ItemNumPair_List(JSONNode json)
    {
        for (int i = 0; i < json.Count; i++)
        {
            var item = data.ins.item.Get_element(json[i]["item"].Value, false);
            if (item != null) Add(new ItemNumPair(item, json[i]["num"].AsInt));
        }
    }

    public int Get_num(data_item_element item)
    {
        int sum = 0;
        foreach (var pair in lists)
            if (pair.element == item) sum += pair.num;
        return sum;
    }

    /// <summary>
    /// Adds to the item's pair, or appends a new pair for an item not listed yet.
    /// </summary>
    public void Add(ItemNumPair pair)
    {
        foreach (var l in lists)
        {
            if (l.element == pair.element)
            {
                l.num = l.num + pair.num;
                return;
            }
        }
        lists.Add(new ItemNumPair(pair.element, pair.num));
    }

    public JSONNode Get_Json()
    {
        JSONNode node = new JSONArray();
        foreach (var pair in lists)
        {
            JSONNode e = new JSONClass();
            e["item"] = pair.element.name_noPrefix;
            e["num"].AsInt = pair.num;
            node.Add(e);
        }
        return node;
    }
}
