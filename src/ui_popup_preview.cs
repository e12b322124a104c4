/*
 * Skin preview popup. Open switches the camera to preview mode, sets the player's preview skin and
 * fires the skin refresh. OnDisable undoes all three whenever the panel is hidden, whatever hid
 * it.
 */
using UnityEngine;

public class ui_popup_preview : MonoBehaviour
{
    public void Open(data_skin_element skin)
    {
        gameObject.SetActive(true);
        cam.ins.Set_Mod(cam.mode.preview);

        player.ins.skin.preview = skin;
        Refresher.Skin.Invoke();
    }

    void OnDisable()
    {
        cam.ins.Set_Mod(cam.mode.main);

        player.ins.skin.preview = null;
        Refresher.Skin.Invoke();
    }

    public void Close()
    {
        ui.ins.popup.Next();
    }
}
