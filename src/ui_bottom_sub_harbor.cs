/*
 * Shows the harbor shop while the ship is at a harbor. It displays the gem count against its max
 * and the skins that harbor offers which the player does not own yet, cheapest first, or a
 * sold-out panel when none remain. Cells are created from the prefab on demand and kept in a list.
 * They are never destroyed, only hidden when unused, so the list grows to the largest count seen.
 * Each visible cell receives its skin through Refresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_harbor : MonoBehaviour
{
    public GameObject panel;
    public GameObject cell_prefab;
    public Transform cell_parent;
    public Text text_gem;

    public GameObject panel_scrollRect;
    public GameObject panel_soldout;

    List<ui_bottom_sub_harbor_cell> cells = new List<ui_bottom_sub_harbor_cell>();



    void OnEnable () {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) Refresh_UI ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI () {
        if (player.ins.ship.isHarbor) {
            panel.SetActive(true);

            text_gem.text = string.Format ("<quad class=\"gem\"> {0}<size=12> / {1}</size>", player.ins.currency.gem.num, player.ins.currency.gem.element.max);


            data_place_element place = player.ins.ship.place;
            // Stays empty when the current place is not a harbor place, which leads to the
            // sold-out panel.
            var skins = new List<data_skin_element>();
            if (place is data_place_element_harbor) {
                skins = (place as data_place_element_harbor).skin
                .Where (delegate (data_skin_element item) {
                    // A skin counts as owned when it is in the player's list for its skin type.
                    return !player.ins.skin.dic[item.type].Contains (item);
                })
                .OrderBy (delegate (data_skin_element item) {
                    // Prices are compared as ints; OrderBy is stable, so equal prices keep the
                    // harbor's listed order.
                    return (int)item.price.num;
                })
                .ToList ();
            }


            int skin_max = skins.Count;
            if (skin_max > 0) {
                panel_scrollRect.SetActive (true);
                panel_soldout.SetActive (false);


                int cell_max = cells.Count;
                // Only the shortfall is instantiated; for example, 3 existing cells and 5 skins
                // creates 2 more.
                int cell_need = skin_max - cell_max;
                if (cell_need > 0) {
                    for (int i = 0; i < cell_need; i++) {
                        var obj = Instantiate (cell_prefab);
                        // Passing false keeps the prefab's local position, rotation and scale
                        // under the new parent.
                        obj.transform.SetParent (cell_parent, false);
                        cells.Add (obj.GetComponent<ui_bottom_sub_harbor_cell> ());
                    }
                    cell_max = cells.Count;
                }


                // Cells beyond the skin count are hidden; for example, 5 cells with 2 skins hides
                // cells 2 to 4.
                for (int i = 0; i < cell_max; i++) {
                    if (i < skin_max) {
                        cells[i].gameObject.SetActive (true);
                        cells[i].Refresh (skins[i]);
                    } else {
                        cells[i].gameObject.SetActive (false);
                    }
                }
            } else {
                panel_scrollRect.SetActive (false);
                panel_soldout.SetActive (true);
            }
        } else {
            panel.SetActive(false);
        }
    }
}
