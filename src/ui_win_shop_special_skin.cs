/*
 * Shop cell for one skin that shows its icon and price, disables buying once the skin is owned,
 * lights rank icons, and opens the buy popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_shop_special_skin : MonoBehaviour
{
    data_skin_element element;
    public Image img_skin;
    public Text text_currency;
    public ui_button button;
    public List<Image> list_img_ranks;

    public void Refresh(data_skin_element element)
    {
        this.element = element;
        img_skin.sprite = element.icon;
        text_currency.text = element.price.toStringFormat(true);
        button.interactable = !player.ins.skin.list.Contains(element);
        int rank = player.ins.skin.Get_Rank(element);
        // Icon j lights only when it is within rank_max and the displayed rank. For example,
        // rank_max 3, rank 1 and rank_min 0 light icons 0 and 1.
        for (int i = list_img_ranks.Count, j = 0; j < i; j++) {
            // The player's rank once owned; a skin not owned yet shows the rank it comes with.
            list_img_ranks[j].gameObject.SetActive(j <= element.rank_max && j <= Mathf.Max(rank, element.rank_min));
        }
    }
    /// <summary>
    /// Uses the element stored by Refresh, so Refresh must have run first.
    /// </summary>
    public void Click()
    {
        ui.ins.popup.Add_Skin(element,ui_popup_skin.State.buy);
    }
}
