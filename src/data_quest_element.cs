using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A quest: how it starts, its task (an asset whose name the task codes match, and a count), and
/// its rewards. Saves keep the name without quest_.
/// </summary>
[System.Serializable]
public class data_quest_element : ScriptableObject
{
    public enum Status
    {
        Hidden, Doing, Completed, Done
    }

    /// <summary>
    /// so is the fish, skill, skin, place or record whose name Add_Task is called with; a quest
    /// without so has no task.
    /// </summary>
    [System.Serializable]
    public class Task
    {
        public ScriptableObject so;
        public int num;
        public Dimension_Type target_dimension = Dimension_Type.Both;

        public bool isExist { get { return so != null; } }

        public bool player_in_target_dimension { get { return player.ins.dimension.is_in_dimension(target_dimension); } }
    }

    public data_quest.Type info_type;
    public data_npc_element info_npc;
    public data_quest_group_element parent_group;
    public QuestInitCondition init_condition;
    public Task task;

    public List<CurNumPair> reward;
    public List<data_skin_element> reward_skin;
    public data_place_element reward_place;
    public ObscuredBool reward_disabled;
    public data_cutscene_element reward_cutscene;
    public data_tutorial_element tutorial_after_quest_done;

    public string name_withoutPrefix
    {
        get { return name.Replace("quest_", string.Empty); }
    }

    public bool player_in_target_dimension
    {
        get { return task.player_in_target_dimension; }
    }

    /// <summary>
    /// The task's place until the task is done, then the reward place; null when neither applies.
    /// </summary>
    public data_place_element target_now
    {
        get
        {
            if (task.so is data_place_element && !player.ins.quest.Get_task_Finished(this))
                return task.so as data_place_element;
            return reward_place;
        }
    }

    public Status currentStatus
    {
        get
        {
            if (player.ins.quest.done.Contains(this)) return Status.Done;
            if (!player.ins.quest.doing.ContainsKey(this)) return Status.Hidden;
            if (player.ins.quest.Get_task_Finished(this)) return Status.Completed;
            return Status.Doing;
        }
    }
}
