/*
 * Crafts a farm element and takes its icon from the farm entry of the same unprefixed name.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_craft_element_farm : data_craft_element
{
    public override Sprite icon
    {
        get
        {
            return farm_element.icon;
        }
    }

    public data_farm_element farm_element{
        get{
            // The unprefixed name is passed with true, so it is looked up as the farm table's full
            // name.
            return data.ins.farm.Get_element(name_withoutPrefix, true);
        }
    }
}
