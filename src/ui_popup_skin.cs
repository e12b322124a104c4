/*
 * Shows one skin in the popup queue. Open stores the skin and the State it was opened from, then
 * calls Refresh_UI. Refresh_UI rebuilds the view from player.ins.skin ownership and rank, and runs
 * again on every Refresher.UI event while the object is enabled. The click handlers forward to
 * player.ins.skin. Only Equip and Close advance the queue, so the popup stays open after a
 * purchase or an upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

/// <summary>
/// One skin: equip it when owned, buy it (with its price or its event's currency), rank it up, or
/// preview it.
/// </summary>
public class ui_popup_skin : MonoBehaviour
{
    /// <summary>
    /// none means the skin was opened only for viewing: it can still be equipped if owned, but
    /// never bought. buy and events both allow purchase but differ in the price shown.
    /// </summary>
    public enum State { none, buy, events }

    public Image img_icon;
    public HyperText text_name;
    public HyperText text_from;
    public HyperText text_stat;
    public HyperText text_price;
    public HyperText text_upgrade;
    public GameObject button_equip;
    public GameObject button_buy;
    public GameObject button_upgrade;

    data_skin_element skin;
    State state;

    void OnEnable() { Refresher.UI.AddListener(Refresh_UI); }

    void OnDisable() { Refresher.UI.RemoveListener(Refresh_UI); }

    public void Open(data_skin_element skin, State state)
    {
        gameObject.SetActive(true);
        this.skin = skin;
        this.state = state;
        Refresh_UI();
    }

    void Refresh_UI()
    {
        if (skin == null) return;
        // Ownership means the skin is in the owned list for its type.
        bool own = player.ins.skin.dic[skin.type].Contains(skin);
        int rank = player.ins.skin.Get_Rank(skin);

        img_icon.sprite = skin.icon;
        text_name.text = skin.name.get_language();
        text_from.text = skin.from;
        text_stat.text = player.ins.skin.stats_toString(skin, rank);

        // Equip is offered for owned skins, buy only in the buy states and while not owned.
        button_equip.SetActive(own);
        button_buy.SetActive(!own && state != State.none);
        // In the events state, the price is the event currency times the event's skin_price;
        // otherwise it is the skin's own price.
        text_price.text = state == State.events ? skin.events.currency.toStringFormat(skin.events.skin_price, true) : skin.price.toStringFormat(true);

        // Hidden for unowned skins and once rank reaches rank_max. The upgrade price text is still
        // computed for the current rank either way.
        button_upgrade.SetActive(own && rank < skin.rank_max);
        text_upgrade.text = skin.price_upgrade(rank).toStringFormat(true);
    }

    public void Click_Equip()
    {
        player.ins.skin.Set_Skin(skin);
        ui.ins.popup.Next();
    }

    public void Click_Buy()
    {
        // The last argument tells Buy whether the popup was opened in the events state.
        player.ins.skin.Buy(skin, img_icon.transform.position, false, state == State.events);
    }

    public void Click_Upgrade()
    {
        player.ins.skin.Upgrade(skin);
    }

    public void Click_Preview()
    {
        ui.ins.popup.Add_Preview(skin);
    }

    public void Close()
    {
        ui.ins.popup.Next();
    }
}
