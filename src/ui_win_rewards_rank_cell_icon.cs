/*
 * A pooled icon cell that displays the sprite it is given as its data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_rank_cell_icon : SimplePool_element<Sprite>
{
    public Image img_icon;
    public override void Instantiate()
    {
        img_icon.sprite = this.Data;
    }
}
