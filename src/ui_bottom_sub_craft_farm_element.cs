/*
 * Draws one farm entry in the farm list. It shows the entry's icon, its craft level or a lock at
 * level 0, and a fill rate toward the next level. An arrow appears when the inventory holds any
 * item still missing, and a mark appears if this is the selected farm for its type. Clicking
 * stores its craft element in player.ins.farm.craft and raises Refresher.UI.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_craft_farm_element : SimplePool_element<data_farm_element>
{
    public GameObject panel_lv;
    public GameObject panel_lv_locked;

    public Image img_icon;
    public Image img_rate;

    public Image img_selected;
    public Image img_arrow;

    public Text text_lv;



    player_craft_element craft;

    public override void Instantiate () {
        craft = player.ins.craft.Get_element (Data.craft);
        img_icon.sprite = Data.icon;


        if (craft.lv > 0) {
            panel_lv_locked.SetActive (false);
            panel_lv.SetActive (true);

            text_lv.text = craft.lv.ToString ();
        } else {
            panel_lv_locked.SetActive (true);
            panel_lv.SetActive (false);
        }


        if (craft.lv < craft.element.needs.Count) {
            img_rate.gameObject.SetActive (true);

            var rate = 0f;
            var list = craft.Get_NeedOwnPairs (out rate);
            img_rate.fillAmount = rate;


            // Only pairs with need above own are kept, so items already complete never light the
            // arrow.
            var list_sell = list
                .Where (delegate (ItemNeedOwnPair pair) {
                    return pair.need > pair.own;
            })
            .Select (delegate (ItemNeedOwnPair pair) {
                return pair.item;
            })
            .ToList ();

            // Intersect yields the distinct items present both in the inventory and in the missing
            // list; any single match shows the arrow.
            img_arrow.gameObject.SetActive ((player.ins.inven.item_list_itemOnly.Intersect (list_sell).Count () > 0));
        } else {
            img_rate.gameObject.SetActive (false);
            img_arrow.gameObject.SetActive (false);
        }

        img_selected.gameObject.SetActive (player.ins.farm.selected[Data.type] == Data);
    }

    public void Click () {
        player.ins.farm.craft = craft.element;

        sound.ins.Play_Sfx ("sfx_paper_pos");
        Refresher.UI.Invoke ();
    }
}
