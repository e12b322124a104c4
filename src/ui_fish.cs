/*
 * Shows one of three fish panels during a fight, chosen by the current fish's type, and hides all
 * of them in any other state. Each UI refresh compares the game's state with a cached copy and
 * switches panels only when it changes.
 */
using UnityEngine;

public class ui_fish : MonoBehaviour
{

    public ui_fish_default Panel_Default;
    public ui_fish_legend Panel_Legend;
    public ui_fish_infinite Panel_Infinite;

    /// <summary>
    /// Last state handled; it starts at the enum's default, so a first refresh in that state
    /// changes nothing.
    /// </summary>
    game.state state_now;


    private void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);

        Panel_Default.gameObject.SetActive(false);
        Panel_Legend.gameObject.SetActive(false);
        Panel_Infinite.gameObject.SetActive(false);
    }


    void Refresh_UI()
    {
        // Later refreshes within the same fight skip this, so the active panel's Refresh is not
        // called again.
        if (state_now != game.ins.state_now)
        {
            state_now = game.ins.state_now;
            if (state_now == game.state.fight)
            {

                // Any type other than legend or infinite falls through to the default panel.
                if (game.ins.fish.fish.type == data_fish.Type.legend)
                {
                    Panel_Default.gameObject.SetActive(false);
                    Panel_Infinite.gameObject.SetActive(false);
                    Panel_Legend.gameObject.SetActive(true);

                    Panel_Legend.Refresh();
                }
                else if (game.ins.fish.fish.type == data_fish.Type.infinite)
                {
                    Panel_Default.gameObject.SetActive(false);
                    Panel_Legend.gameObject.SetActive(false);
                    Panel_Infinite.gameObject.SetActive(true);

                    Panel_Infinite.Refresh();
                }
                else
                {
                    Panel_Default.gameObject.SetActive(true);
                    Panel_Infinite.gameObject.SetActive(false);
                    Panel_Legend.gameObject.SetActive(false);

                    Panel_Default.Refresh();
                }
            }
            else
            {
                // Leaving the fight hides every panel until the next fight.
                Panel_Default.gameObject.SetActive(false);
                Panel_Legend.gameObject.SetActive(false);
                Panel_Infinite.gameObject.SetActive(false);
            }
        }
    }
}
