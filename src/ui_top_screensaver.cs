/*
 * A click switches the camera to UI-only screensaver mode; a click while already in it switches to
 * hide-all mode.
 */
using UnityEngine;
using UnityEngine.UI;



public class ui_top_screensaver : MonoBehaviour
{
    public void OnClick()
    {
        if (cam.ins.mode_now != cam.mode.screensaver_uiOnly)
        {
            cam.ins.Set_Mod(cam.mode.screensaver_uiOnly);
        }
        else
        {
            cam.ins.Set_Mod(cam.mode.screensaver_hideAll);
        }
    }
}
