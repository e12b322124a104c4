using UnityEngine;

/// <summary>
/// Holds when the player is in the given world, has reached need_rank there, and has finished
/// need_quest if one is set.
/// </summary>
[System.Serializable]
public class DimensionalConditionChecker
{
    public Dimension_Type dimension = Dimension_Type.Both;
    public int need_rank;
    public data_quest_element need_quest;

    public bool check_condition()
    {
        if (!player.ins.dimension.is_in_dimension(dimension)) return false;
        if ((int)player.ins.character.rank < need_rank) return false;
        return need_quest == null || player.ins.quest.done.Contains(need_quest);
    }
}
