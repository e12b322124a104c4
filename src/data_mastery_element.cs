/*
 * Mastery asset with a price and an optional tutorial for each level, a required rank and a sort
 * order. lv_max is the number of levels.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class data_mastery_element : ScriptableObject
{

    /// <summary>
    /// Element structure, data per one level of the mastery
    /// </summary>
    [System.Serializable()]
    public struct level
    {
        public ObscuredInt price;
        public data_tutorial_element tutorial;
    }

    public Sprite icon;
    public level[] levels;
    public int order;

    public int need_rank;
    public data_tutorial_element tutorial;

    public bool isSeriesLevel;

    public data_tutorial_element Get_tutorial(int lv_now)
    {
        // lv_now is a zero-based level index. A level's own tutorial takes priority over the
        // shared one, and an index at or past lv_max returns null. Example: with 3 levels, lv_now
        // 3 gives null.
        if(levels.Length > lv_now)
        {
            if(levels[lv_now].tutorial != null)
            {
                return levels[lv_now].tutorial;
            }
            else
            {
                return tutorial;
            }
        }
        return null;
    }

    public int lv_max { get { return levels.Length; } }
}
