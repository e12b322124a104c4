using UnityEngine;

/// <summary>
/// When a quest starts: after a previous quest, on arriving at a place, on reaching a rank, or at
/// random after a catch. The previous quest and the rank gate every type when set.
/// </summary>
[System.Serializable]
public class QuestInitCondition
{
    public enum QuestInitType
    {
        Prev_Quest,
        Arrive_Place,
        Achieve_Rank,
        Random_Encount,
    }

    public QuestInitType init_type;
    public data_quest_element init_quest;
    public data_place_element init_place;
    public int init_rank;

    public bool checkCondition()
    {
        if (init_quest != null && !player.ins.quest.done.Contains(init_quest)) return false;
        if ((int)player.ins.character.base_rank < init_rank) return false;
        if (init_type == QuestInitType.Arrive_Place && player.ins.ship.place_now != init_place) return false;
        return true;
    }
}
