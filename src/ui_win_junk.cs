/*
 * Subscribes to the UI refresh signal while enabled, but its refresh handler does nothing.
 */
using UnityEngine;

public class ui_win_junk : MonoBehaviour {

	void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {

    }
}
