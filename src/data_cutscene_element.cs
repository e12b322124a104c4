/*
 * Names a cutscene and loads its prefab from Prefab/cutscene by the full asset name each time
 * prefab is read.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class data_cutscene_element : ScriptableObject
{
    public GameObject prefab
    {
        get
        {
            // The as cast yields null when no GameObject exists at the path.
            return Resources.Load(string.Format("Prefab/cutscene/{0}", name), typeof(GameObject)) as GameObject;
        }
    }
    public string name_withoutPrefix
    {
        get
        {
            // Replace removes every cutscene_ in the name, not just a leading one.
            return name.Replace("cutscene_", string.Empty);
        }
    }
}
