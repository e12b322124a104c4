using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One inventory slot: the item, its lock and the extra copies stacked on it.
/// </summary>
public class player_inven_element
{
    public player_inven_element(data_item_element element, bool locked, int stack)
    {
        this.element = element;
        this.locked = locked;
        this.stack = stack;
    }

    public data_item_element element { get; private set; }
    public bool locked { get; private set; }
    public ObscuredInt stack;

    public void Set_Locked()
    {
        locked = !locked;
    }

    public JSONNode toJson()
    {
        JSONNode json = new JSONClass();
        json["e"] = element.name_noPrefix;
        json["l"].AsBool = locked;
        json["s"].AsInt = stack;
        return json;
    }
}
