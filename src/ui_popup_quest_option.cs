/*
 * One line of a quest's option list: the text, a done mark, and a shortcut button that sends the
 * ship to the related place. Refresh stores the place and whether the player is already in the
 * dimension it needs. Click_shortcut checks the dimension, whether the place can be reached and
 * whether the ship is already there, and only then sets the ship's place.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_quest_option : MonoBehaviour
{
    public Text text_option;
    public GameObject obj_done;
    public GameObject button_shortcut;

    private data_place_element place;
    private bool player_at_target_dimension;

    public void Refresh(string info, bool isdone, data_place_element place, bool player_at_target_dimension)
    {
        this.place = place;
        this.player_at_target_dimension = player_at_target_dimension;

        text_option.text = "· " + info;
        obj_done.SetActive(isdone);
        // The shortcut appears only for unfinished options that have a place.
        button_shortcut.SetActive(!isdone && this.place != null);
    }

    public void Click_shortcut()
    {
        if (place == null) return;

        // From the base dimension, the trip is redirected to the special portal place. This
        // overwrites the stored place, so later clicks also head for the portal. From any other
        // dimension, the ship portals back and the click ends there.
        if(!player_at_target_dimension)
        {
            if (player.ins.dimension.is_base_dimension(false))
            {
                ui.ins.alert.alert("alert_need_to_go_parallel_dimension", true);
                place = data.ins.place.dic["place_special_portal"];
            }
            else
            {
                ui.ins.alert.alert("alert_need_to_go_base_dimension", true);
                player.ins.ship.Portal(player.ins.dimension.solid_other_dimension);
                return;
            }
        }

        if (!place.isInteractable)
        {
            ui.ins.alert.alert("alert_place_notyet", true);
            return;
        }

        // The ship is already at the place, so no move is made.
        if (player.ins.ship.isPlace(place))
        {
            ui.ins.alert.alert("alert_place_ishere", true);
            return;
        }

        sound.ins.Play_Sfx("sfx_pop_neg");
        player.ins.ship.Set_Place(place);
    }
}
