/*
 * Enhance asset holding an icon, a sort order and an UpgradeManager, named with an enhance_
 * prefix.
 */
using UnityEngine;

[System.Serializable]
public class data_enhance_element : ScriptableObject
{
    public string name_withoutPrefix { get { return name.Replace("enhance_", string.Empty); } }
    public string info_editorOnly;
    public Sprite icon;
    public int order;
    public UpgradeManager upgrade_manager;
}
