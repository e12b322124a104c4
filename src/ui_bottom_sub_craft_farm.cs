/*
 * Lists the farm elements of one farm type, sorted by name, in a pooled list, with one button per
 * type and a summed status line for that type. The chosen type is kept only in this component and
 * starts at the enum's default value. It changes through Click_Type, which then raises
 * Refresher.UI to redraw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_craft_farm : MonoBehaviour
{
    data_farm.Type type;

    List<Button> buttons;
    public Transform buttons_parent;

    public GameObject pool_prefab;
    public Transform pool_parent;

    SimplePool<data_farm_element> pool;

    public Text text_stat;
    public data_tutorial_element tutorial;



    void Awake () {
        // Buttons are collected once in hierarchy order, and each button's index is matched
        // against the type's integer value, so button order has to follow the enum order.
        buttons = GetComponentsInChildren<Button> ().ToList ();
        pool = new SimplePool<data_farm_element> (pool_prefab, pool_parent, false);
    }
    void OnEnable () {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) Refresh_UI ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI () {
        //Button
        foreach (var item in buttons) {
            var no = buttons.IndexOf (item);
            // The button of the current type is disabled so that it reads as selected.
            item.interactable = no != (int)type;
        }


        //Element
        var element_each = data.ins.farm.elements
            .Where (delegate (data_farm_element element) {
                return element.type == type;
            })
            .OrderBy (delegate (data_farm_element element) {
                return element.name;
            })
            .ToList ();

        pool.Use_withList (element_each);


        text_stat.text = player.ins.farm.Get_status_sum_text (type);
    }

    public void Click_Type (int no) {
        // Clicking the type that is already active does nothing: no sound and no refresh.
        if (no != (int)type) {
            type = (data_farm.Type)no;
            sound.ins.Play_Sfx ("sfx_paper_pos");
            Refresher.UI.Invoke ();
        }
    }

    public void Click_Tutorial () {
        ui.ins.popup.Add_tutorial (tutorial.name);
    }
}
