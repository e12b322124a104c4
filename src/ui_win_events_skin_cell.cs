using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Pool cell for one skin sold in an event: icon, price in the event's currency, rank markers, and
/// a button that is disabled once the skin is owned.
/// </summary>
public class ui_win_events_skin_cell :SimplePool_element<data_skin_element>
    {
    public ui_button button;
    public Image img_icon;
    public Text text_price;
    public List<GameObject> list_rank;

    public override void Instantiate()
    {
        img_icon.sprite = Data.icon;
        text_price.text = Data.events.currency.toStringFormat( Data.events.skin_price, true );

        // Marker i is shown when rank_max is at least i, so rank_max 2 lights markers 0, 1 and 2,
        // three in all.
        for (int i = 0, max = list_rank.Count; i < max; i++)
        {
            list_rank[i].SetActive( ( Data.rank_max >= i ) );
        }
        Refresh_UI();
    }

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        Refresh_UI();
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Refresh_UI()
    {
        // Refreshes that arrive before the pool assigns Data, as the one from OnEnable can, do
        // nothing.
        if (Data != null)
        {
            button.interactable = !player.ins.skin.dic[Data.type].Contains(Data);
        }
    }

    public void OnClick()
    {
        // Opens the skin popup in its events state.
        ui.ins.popup.Add_Skin(Data, ui_popup_skin.State.events);
    }

}
