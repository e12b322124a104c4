/*
 * Describes a craft recipe asset with its required items, a shared icon and its name without the
 * craft_ prefix.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_craft_element : ScriptableObject
{
    public List<ItemNumPair_List> needs;

    public virtual Sprite icon
    {
        get
        {
            // Every base recipe loads the same Icon/craft sprite on each access, without caching.
            return Resources.Load(string.Format("Icon/craft"), typeof(Sprite)) as Sprite;
        }
    }
    public string name_withoutPrefix
    {
        get
        {
            // Replace removes every craft_ in the name, not just a leading one.
            return name.Replace("craft_", string.Empty);
        }
    }
}
