/*
 * Pressing U toggles the listed cameras; the first press disables them, because now starts false,
 * and the next press enables them.
 */
using UnityEngine;

public class cam_wideshot : MonoBehaviour
{
    public Camera[] cams_toHide;

    bool now;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.U))
        {
            for (int i = 0; i < cams_toHide.Length; i++)
            {
                cams_toHide[i].enabled = now;
            }
            now = !now;
        }
    }
}
