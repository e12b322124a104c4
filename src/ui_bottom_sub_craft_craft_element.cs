/*
 * Draws one needed item of a craft as "own/need", dimmed with a full mark once enough is owned.
 * The button is enabled, with an arrow, when the inventory holds that item and more is still
 * needed. Clicking passes the last inventory entry of that item to the inventory's Sell.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_craft_craft_element : SimplePool_element<ItemNeedOwnPair>
{
    public Image img_icon;
    public Image img_full;
    public Image img_arrow;
    public Text text_needOwn;
    public CanvasGroup canvas;
    public Button button;

    string num;



    bool hasItemAndNeed;

    public override void Instantiate () {
        img_icon.sprite = Data.item.icon;

        text_needOwn.text = string.Format ("{0}/{1}", Data.own, Data.need);

        img_full.gameObject.SetActive (Data.need <= Data.own);
        canvas.alpha = Data.need <= Data.own ? 0.8f : 1.0f;

        // Recomputed on each Instantiate; Click itself skips only when Get_Last returns null.
        hasItemAndNeed = player.ins.inven.item_list_itemOnly.Contains (Data.item) && Data.own < Data.need;
        button.interactable = hasItemAndNeed;
        img_arrow.gameObject.SetActive (hasItemAndNeed);
    }

    public void Click () {
        var inven_element = player.ins.inven.Get_Last (Data.item);

        if (inven_element != null) player.ins.inven.Sell (inven_element, null, false);
    }
}
