/*
 * Returns the display to main mode when the screensaver is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class cam_screensaver : MonoBehaviour
{
    public void OnClick()
    {
        cam.ins.Set_Mod(cam.mode.main);
    }
}
