/*
 * Skill asset holding its icon, mana and rank requirements, duration, multipliers and mastery
 * link.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[System.Serializable]
public class data_skill_element : ScriptableObject
{
    public Sprite icon;

    public ObscuredInt need_mana;
    public ObscuredInt need_rank;

    public ObscuredInt time;

    public ObscuredFloat mult;

    public data_mastery_element mastery;

    public ObscuredFloat boost_mult_base;
    public ObscuredFloat boost_mult;

    public string name_withoutPrefix
    {
        get
        {
            // Strips every "skill_" occurrence from the asset name.
            return this.name.Replace("skill_", string.Empty);
        }
    }
}
