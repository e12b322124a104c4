using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A count of one item.
/// </summary>
[System.Serializable]
public class ItemNumPair
{
    public data_item_element element;
    public ObscuredInt num;

    public ItemNumPair() { }

    public ItemNumPair(data_item_element element, int num)
    {
        this.element = element;
        this.num = num;
    }
}
