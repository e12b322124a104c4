/*
 * Chooses which sub-panel the craft area shows for the ship's current place. It shows the craft
 * panel when the place has a craft element, the farm panel for a farm place without one, and
 * neither otherwise. With the sonar off, both panels stay hidden. It redraws on each Refresher.UI
 * event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub_craft : MonoBehaviour
{
    public GameObject panel_craft;
    public GameObject panel_farm;

    data_craft_element element;



    void OnEnable () {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) Refresh_UI ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI () {
        if (player.ins.status.sonar_enabled) {
            var place_element = player.ins.ship.place_now;
            if (place_element == null) 
                element = null;
            else {
                var element_place = player.ins.place.Get_dic (place_element);
                element = element_place.craft;
            }

            // Craft takes precedence over farm, so a farm place that has a craft element shows the
            // craft panel.
            if (element != null) {
                panel_farm.SetActive(false);
                panel_craft.SetActive(true);
            } else if (place_element != null && place_element.type == data_place.Type.farm) {
                panel_farm.SetActive(true);
                panel_craft.SetActive(false);
            } else {
                panel_farm.SetActive(false);
                panel_craft.SetActive(false);
            }
        } else {
            element = null;
            panel_farm.SetActive(false);
            panel_craft.SetActive(false);
        }
    }
}
