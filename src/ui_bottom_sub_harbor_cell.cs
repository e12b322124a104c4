/*
 * One harbor shop cell. Refresh stores a skin and shows its icon and formatted price, and a click
 * opens that skin's popup in buy state, so Refresh has to run before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_harbor_cell : MonoBehaviour
{
    data_skin_element element;
    public Image img_icon;

    public Candlelight.UI.HyperText text_price;



    public void Refresh (data_skin_element skin_element) {
        element = skin_element;
        img_icon.sprite = skin_element.icon;

        text_price.text = element.price.toStringFormat(true);
    }

    public void OnClick () {
        ui.ins.popup.Add_Skin (element, ui_popup_skin.State.buy);
    }
}
