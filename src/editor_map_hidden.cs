/*
 * Pooled map element for a hidden entry: names the object, shows the fish reward item's icon, and
 * places it at the data position.
 */
using UnityEngine;
using UnityEngine.UI;

public class editor_map_hidden : SimplePool_element<data_hidden_element> 
{
    public Image img_icon;

    public override void Instantiate()
    {
        gameObject.name = Data.name;
        img_icon.sprite = Data.fish.reward_item.icon;

        // x and y are rounded to one decimal, and z keeps its current value.
        transform.localPosition = new Vector3((float)System.Math.Round(Data.position.x,1), (float)System.Math.Round(Data.position.y,1), transform.localPosition.z);
    }
}
