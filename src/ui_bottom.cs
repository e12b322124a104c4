/// <summary>
/// Keeps the bottom bar in step with player state. While enabled it subscribes Refresh to the
/// shared Refresher.UI event. Each refresh rewrites the inventory count, toggles the full-inventory
/// and harbor icons, and enables each currency button only when that currency reports itself
/// unlocked.
/// </summary>
public class ui_bottom : UnityEngine.MonoBehaviour {
    public ui_button_selectable button_gem;

    public ui_button_selectable button_mastery;

    public ui_button_selectable button_amber;

    public ui_button_selectable button_dimension;

    public UnityEngine.UI.Text text_inven_size;

    public UnityEngine.GameObject icon_harbor;

    public UnityEngine.GameObject icon_invenFull;

    /// <summary>
    /// Refreshes at once only after the player is loaded, because Refresh reads player.ins.
    /// </summary>
    void OnEnable() {
        Refresher.UI.AddListener(new UnityEngine.Events.UnityAction(this.Refresh));
        if (player.isLoaded) {
            this.Refresh();
        }
    }

    void OnDisable() {
        Refresher.UI.RemoveListener(new UnityEngine.Events.UnityAction(this.Refresh));
    }

    void Refresh() {
        this.text_inven_size.text = stringFormat.compare_now_max(player.ins.inven.item_list.Count, player.ins.inven.size_max, true);
        this.icon_invenFull.SetActive(player.ins.inven.isFull);
        // The harbor icon shows while the ship is in harbor, and also at the place stored under
        // the "place_special_002" key.
        this.icon_harbor.SetActive(player.ins.ship.isHarbor || player.ins.ship.isPlace(data.ins.place.dic["place_special_002"]));

        this.button_gem.interactable = data.ins.currecny.gem.check_currency_unlocked();
        this.button_mastery.interactable = data.ins.currecny.mastery.check_currency_unlocked();
        this.button_amber.interactable = data.ins.currecny.amber.check_currency_unlocked();
        this.button_dimension.interactable = data.ins.currecny.dimension.check_currency_unlocked();
    }
}
