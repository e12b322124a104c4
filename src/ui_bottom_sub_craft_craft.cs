/*
 * Shows the craft element bound to the ship's current place: its level, the items still needed for
 * the next level with a fill rate, a status line and, for farm crafts, a header with select and
 * close buttons. Refresh_UI finds the place's craft, then its per-player state from
 * player.ins.craft. It returns early when the place has no craft, leaving the previous contents
 * untouched. The list of need/own item pairs is redrawn through a SimplePool on each refresh.
 * Clicks level up the craft or select or dismiss the farm, then raise Refresher.UI so every
 * listener redraws.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_craft_craft : MonoBehaviour
{
    //UI
    public Image img_icon;
    public Text text_name;
    public Text text_info;

    public GameObject panel_top;

    public Image img_lv_locked;
    public Text text_lv;

    public Image img_rate;
    public Text text_rate;
    public Button button_done;

    public GameObject panel_farm;
    public Button button_farm_select;
    public Button button_farm_close;

    public GameObject pool_prefab;
    public Transform pool_parent;

    SimplePool<ItemNeedOwnPair> pool;

    public Text text_stat;



    //Var
    data_craft_element element;
    player_craft_element element_player;

    public data_tutorial_element tutorial;



    void Awake () {
        // The pool is built in Awake, which runs before OnEnable, whose first Refresh_UI already
        // uses it.
        pool = new SimplePool<ItemNeedOwnPair> (pool_prefab, pool_parent, false);
    }
    void OnEnable () {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) Refresh_UI ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI () {
        //Var
        var place_element = player.ins.ship.place_now;
        if (place_element == null) 
            element = null;
        else {
            var element_place = player.ins.place.Get_dic (place_element);
            element = element_place.craft;
        }

        if (element == null) return;


        element_player = player.ins.craft.Get_element (element);


        //Lv
        if (element_player.lv > 0) {
            text_lv.gameObject.SetActive (true);
            img_lv_locked.gameObject.SetActive (false);

            text_lv.text = string.Format("<quad class=\"lv\"> {0}", element_player.lv);
        } else {
            text_lv.gameObject.SetActive (false);
            img_lv_locked.gameObject.SetActive (true);
        }


        //Link core
        if (element_player.lv < element.needs.Count) {
            var rate = 0f;
            var list = element_player.Get_NeedOwnPairs (out rate);

            pool_parent.gameObject.SetActive (true);
            pool.Use_withList (list);

            img_rate.fillAmount = rate;
            // Rate is a 0..1 fraction; for example, 0.456 shows "46%".
            text_rate.text = string.Format ("{0:0}%", rate * 100);
        } else {
            pool_parent.gameObject.SetActive (false);
            pool.Destroy_All ();

            img_rate.fillAmount = 1;
            text_rate.text = "Max";
        }


        //Status
        if (element is data_craft_element_farm) {
            text_stat.text = player.ins.farm.Get_status_text ((element as data_craft_element_farm).farm_element);
        } else if (element is data_craft_element_special) {
            var element_sp = element as data_craft_element_special;

            text_stat.text = element_sp.Get_Status_text (player.ins.craft.Get_element (element).lv);
        }


        //Done
        button_done.interactable = element_player.isFull && element_player.lv < element.needs.Count;


        //Farm
        if (element is data_craft_element_farm) {
            var element_farm = element as data_craft_element_farm;

            panel_top.SetActive(true);
            img_icon.sprite 	= element_farm.icon;
            text_name.text 		= element.name.get_language ();
            text_info.text		= ("info_" + element.name).get_language ();

            panel_farm.SetActive(true);
            
            // A farm can be selected only after it has been crafted at least once.
            button_farm_select.interactable = element_player.lv > 0;
        } else {
            panel_top.SetActive (false);
            panel_farm.SetActive (false);
        }
    }



    public void Click_Done () {
        element_player.Done ();

        sound.ins.Play_Sfx ("sfx_fx_upgrade");
        Refresher.UI.Invoke ();
    }

    public void Click_Farm_Close () {
        // Clears the craft element that a farm list entry's click stores in player.ins.farm.craft.
        player.ins.farm.craft = null;

        sound.ins.Play_Sfx ("sfx_paper_pos");
        Refresher.UI.Invoke ();
    }

    public void Click_Farm_Select () {
        if (!(element is data_craft_element_farm)) return;

        player.ins.farm.Set_selected ((element as data_craft_element_farm).farm_element);
        player.ins.farm.craft = null;

        Refresher.UI.Invoke ();
    }

    public void Click_Tutorial () {
        ui.ins.popup.Add_tutorial (tutorial.name);
    }
}
