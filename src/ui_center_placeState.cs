/*
 * Shows a marker for the field place the ship is stopped at: a charge-fish icon when its charge is
 * ready and the place ranks below the character, a boss icon when the ranks match.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_center_placeState : MonoBehaviour
{
    public Image img_placeState;

    private void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

    public void Refresh_UI()
    {
        Sprite logo = null;
        if (!player.ins.ship.moving && player.ins.ship.place != null && player.ins.ship.place.type == data_place.Type.field)
        {
            if (player.ins.place.Get_dic(player.ins.ship.place).charge_isReady && player.ins.ship.place.rank < player.ins.character.rank)
                logo = data.ins.sprite.dic["map_charge_fish"];
            else if (player.ins.ship.place.rank == player.ins.character.rank)
                logo = data.ins.sprite.dic["map_boss"];
        }
        // With no match the image is hidden and its sprite cleared.
        img_placeState.gameObject.SetActive(logo != null);
        img_placeState.sprite = logo;
    }

    public void Refresh_Sec()
    {
        // A lighter per-second check that only turns the charge-fish icon on once it becomes
        // ready; it never hides the image or shows the boss icon.
        if (!player.ins.ship.moving && !img_placeState.gameObject.activeSelf && player.ins.ship.place != null && player.ins.ship.place.type == data_place.Type.field && player.ins.ship.place.rank < player.ins.character.rank && player.ins.place.Get_dic(player.ins.ship.place).charge_isReady)
        {
            img_placeState.gameObject.SetActive(true);
            img_placeState.sprite = data.ins.sprite.dic["map_charge_fish"];
        }
    }
}
