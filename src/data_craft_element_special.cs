/*
 * Crafts an item that has a level multiplier, gets its icon from the matching farm entry, and
 * formats its stat text.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_craft_element_special : data_craft_element
{
    public ObscuredFloat mult;

    public override Sprite icon
    {
        get
        {
            return farm_element.icon;
        }
    }

    public data_farm_element farm_element{
        get{
            return data.ins.farm.Get_element(name_withoutPrefix, true);
        }
    }

    public string Get_Status_text(int lv)
    {
        // The text key uses the full prefixed name, such as stat_craft_x. With mult 0.05 and lv 3,
        // the value passed is 15, a percentage.
        return stringFormat.get_language(string.Format("stat_{0}", name), (float)mult*lv*100);
    }
}
