using UnityEngine;

/// <summary>
/// A farm building. Its name is its craft's name without craft_, so the two assets share a suffix.
/// </summary>
[System.Serializable]
public class data_farm_element : ScriptableObject
{
    public data_farm.Type type;
    public data_craft_element craft;
    public Sprite icon;

    public GameObject prefab
    {
        get { return Resources.Load(string.Format("Prefab/farm/{0}/{1}", type, name), typeof(GameObject)) as GameObject; }
    }

    public string name_withoutPrefix
    {
        get { return name.Replace("farm_", string.Empty); }
    }
}
