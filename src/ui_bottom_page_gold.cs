/*
 * Writes the stat_tps and stat_dps lines of the gold page on each shared UI refresh while enabled;
 * only the damage value is read from player state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_gold : MonoBehaviour
{

    public Text text_dps;
    public Text text_tps;

    void OnEnable()
    {
        //trigger
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) { Refresh_UI(); }
    }
    void OnDisable()
    {
        //trigger
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    void Refresh_UI()
    {
        // The tps figures here are the literals 5 and +2, followed by the localized per-second
        // unit.
        text_tps.text = string.Format(
            "{0} : <quad class=\"stat_tps\"> {1}" +
            "<size=10><green>(+{2})</green> /{3}</size>",
            stringFormat.get_language("stat_tps"),
            5,
            2,
            stringFormat.get_language("second"));

        // Damage per second comes from the character and goes through bigNum_toString for large
        // values.
        text_dps.text = string.Format(
            "{0} : <quad class=\"stat_dmg\"> {1} <size=10>/{2}</size>",
            stringFormat.get_language("stat_dps"),
            stringFormat.bigNum_toString(player.ins.character.dps_character),
            stringFormat.get_language("second"));
    }
}
