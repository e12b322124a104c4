/*
 * One relic upgrade cell. Its button is usable only when the relic is below max level and the
 * character's base rank reaches the relic's required rank; the cell shows the needed item's icon
 * and count. The hasItems marker appears only when the button is usable and the inventory can
 * consume that item. Clicking calls Add_withItem with this cell's position and raises
 * Refresher.UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_relic_cell : MonoBehaviour
{
    //Var
    public data_relic_element element;

    //UI
    public Button button;

    public Image img_icon;
    public Image img_item;

    public GameObject obj_hasItems;

    public Text text_price;



    void OnEnable () {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) Refresh_UI ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI () {
        bool isLvMax = player.ins.relic.Get_element (element).isLvMax;
        bool isRank = (int)player.ins.character.base_rank >= (int)element.need_rank;

        button.interactable = !isLvMax && isRank;

        img_icon.sprite = element.icon;
        img_item.sprite = element.needItem.element.icon;
        text_price.text = element.needItem.num.ToString ();

        obj_hasItems.SetActive (button.interactable && player.ins.inven.Can_Consume (element.needItem));
    }

    public void OnClick () {
        player.ins.relic.Get_element (element).Add_withItem (transform.position, false);

        Refresher.UI.Invoke ();
    }
}
