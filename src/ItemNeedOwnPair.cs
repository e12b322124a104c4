/// <summary>
/// An item a craft needs: how many it needs and how many have been put in.
/// </summary>
public class ItemNeedOwnPair
{
    public data_item_element item;
    public int need;
    public int own;

    public ItemNeedOwnPair(data_item_element item, int need, int own)
    {
        this.item = item;
        this.need = need;
        this.own = own;
    }
}
