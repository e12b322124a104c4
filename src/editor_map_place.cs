/*
 * Pooled map element for a place entry: names the object and its label after the data, shows its
 * icon, and positions it.
 */
using UnityEngine;
using UnityEngine.UI;

public class editor_map_place : SimplePool_element<data_place_element> 
{
    public Image img_icon;
    public Text text_name;

    public override void Instantiate()
    {
        gameObject.name = Data.name;
        img_icon.sprite = Data.icon;

        text_name.text = Data.name;

        // x and y are rounded to one decimal, so 12.345 becomes 12.3. z keeps its current value.
        transform.localPosition = new Vector3((float)System.Math.Round(Data.position.x,1), (float)System.Math.Round(Data.position.y,1), transform.localPosition.z);
    }
}
