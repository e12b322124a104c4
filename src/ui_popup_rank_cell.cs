/*
 * Pool cell for the rank popup; it shows one unlock icon by copying its sprite data into the
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_rank_cell : SimplePool_element<Sprite>
{
    public Image img_icon;

    public override void Instantiate()
    {
        img_icon.sprite = Data;
    }
}
