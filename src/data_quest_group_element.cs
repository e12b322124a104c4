/*
 * A quest group asset that gathers the quests naming it as their parent and derives its progress
 * from the player's quest state. The child list is built lazily from the global quest list and
 * cached for the object's lifetime. The count and status properties read that cache together with
 * the player.ins quest records.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class data_quest_group_element : ScriptableObject
{
    public enum Type
    {
        Main, 
        Story,
        Parallel,
        Journal,
        Contents_Unlock,
    }

    public enum Status
    {
        Hidden, Doing, Completed, Done
    }

    public Type type;
    public int order;

    public CurNumPair quest_group_reward;

    public ObscuredFloat reward_status_mult;


    /// <summary>
    /// This field is not serialized, so the cache is empty after load and is rebuilt on first
    /// access; it is never refreshed afterwards.
    /// </summary>
    [System.NonSerialized]
    List<data_quest_element> _child_quest_elements;

    public bool isActivated
    {
        get
        {
            for (int i = 0; i < child_quest_elements.Count; i++)
            {
                if (player.ins.quest.doing.ContainsKey(child_quest_elements[i]) || player.ins.quest.done.Contains(child_quest_elements[i]))
                    return true;
            }

            return false;
        }
    }

    public List<data_quest_element> child_quest_elements
    {
        get
        {
            if(_child_quest_elements == null)
            {
                // Children are sorted by descending data_quest.Type value, which gives journal,
                // encount, sub, then main.
                _child_quest_elements = 
                data.ins.quest.quest_list.Where((quest) => quest.parent_group == this).OrderByDescending((quest) => quest.info_type).ToList();
            }

            return _child_quest_elements;
        }
    }

    public int total_child_quest_count
    {
        get
        {
            return child_quest_elements.Count;
        }
    }

    public int completed_child_quest_count
    {
        get
        {
            int cnt = 0;

            foreach (var quest in child_quest_elements)
            {
                if (player.ins.quest.Is_Completed_Quest(quest))
                    cnt++;
            }

            return cnt;
        }
    }

    public string name_withoutPrefix
    {
        get
        {
            // Replace removes every occurrence of the prefix, not only a leading one.
            return this.name.Replace("questgroup_", string.Empty);
        }
    }

    public Status currentStatus
    {
        get
        {
            // 파골있는지 체크
            bool isActivated = false;

            // 받은 보상있는지.
            bool isRewarded = false;

            // A rewarded group is Done no matter what, so the activity scan is skipped.
            isRewarded = player.ins.quest_group.done.Contains(this);

            if (!isRewarded)
            {
                for(int i = 0; i < child_quest_elements.Count; i++)
                {
                    if (player.ins.quest.doing.ContainsKey(child_quest_elements[i]) || player.ins.quest.done.Contains(child_quest_elements[i]))
                    {
                        isActivated = true;
                        break;
                    }
                }
            }

            // A group with no children can never activate, so it stays Hidden until it is
            // rewarded.
            if(!isActivated)
            {
                if(!isRewarded)
                {
                    return Status.Hidden;
                }

                return Status.Done;
            }
            else
            {
                if(!isRewarded)
                {
                    // For example, 3 of 3 children completed gives Completed, meaning the quests
                    // are finished but the group reward is not yet taken; 2 of 3 gives Doing.
                    if(completed_child_quest_count >= total_child_quest_count)
                    {
                        return Status.Completed;
                    }

                    return Status.Doing;
                }

                return Status.Done;
            }
        }
    }
}
