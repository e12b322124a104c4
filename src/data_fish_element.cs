using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A fish. Boss and rare fish of a field are named fish_boss_/fish_rare_ + the field's name
/// without prefix.
/// </summary>
[System.Serializable]
public class data_fish_element : ScriptableObject
{
    public data_fish.Type type;
    public ObscuredBool prevent_load;
    // Fight length in seconds; life is the level's base life times this.
    public ObscuredFloat time;
    public data_item_element reward_item;
    public Dimension_Type dimension = Dimension_Type.Both;
    public GameObject prefab;
    public Sprite icon;
    public Sprite icon_big;

    public bool resides_in_right_dimension { get { return player.ins.dimension.is_in_dimension(dimension); } }
}
