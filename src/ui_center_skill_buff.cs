/*
 * On each UI refresh, shows the buff panel only when player data is loaded and a buff is active.
 */
using UnityEngine;

public class ui_center_skill_buff : MonoBehaviour
{
    public GameObject panel;

    private void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

    private void Refresh_UI()
    {
        panel.gameObject.SetActive(player.isLoaded && player.ins.www.Check_Buff());
    }
}
