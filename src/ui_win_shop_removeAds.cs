/*
 * Shows the panel only while the player's remove-ads setting is off, and rechecks it on every UI
 * refresh event while enabled.
 */
using UnityEngine;

public class ui_win_shop_removeAds : MonoBehaviour
{
    public GameObject panel;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        // Before player data has loaded, the first refresh is skipped and the listener handles
        // later events.
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    public void Refresh_UI()
    {
        panel.SetActive(!player.ins.setting.removeAd);
    }
}
