/*
 * Hidden entry asset linking a fish to a group, with the rank needed to use it and a position.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class data_hidden_element : ScriptableObject
{
    public const string PREFIX = "hidden_";
    public string name_withoutPrefix { get { return name.Replace(PREFIX, string.Empty); } }

    public data_fish_element fish;
    public data_hidden_group group;

    public ObscuredInt rank;
    public ObscuredVector2 position;
}
