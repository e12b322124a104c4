/*
 * Tracks which quest groups the player is working on and which are finished, as two lists saved to
 * and loaded from player.ins.json by name_withoutPrefix. Refresh_Quest_List, called by
 * player_quest after each finished quest, scans every group in data. It files each activated group
 * into doing or done according to its currentStatus. Finish_Quest_Group then moves a Completed
 * group to done and mails its reward. Group status itself is read from the data element.
 */
using System.Collections.Generic;
using SimpleJSON_Ex;
using System.Linq;
using UnityEngine;

public class player_quest_group : MonoBehaviour
{
    //시작 퀘스트 그룹 지정
    public data_quest_group_element initial_quest_group;
    public List<data_quest_group_element> doing{ get; private set; }
    public List<data_quest_group_element> done { get; private set; }
    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    void Load()
    {   
        doing = JSONArray_to_quest_group_list(player.ins.json["quest_group"]["doing"]);
        done = JSONArray_to_quest_group_list(player.ins.json["quest_group"]["done"]);
    }

    void Save()
    {
        player.ins.json["quest_group"]["doing"] = quest_group_list_to_JSONArray(doing);
        player.ins.json["quest_group"]["done"] = quest_group_list_to_JSONArray(done);
    }

    JSONNode quest_group_list_to_JSONArray(List<data_quest_group_element> questGroupList)
    {
        JSONNode t_jsonNode = new JSONArray();
        foreach (var t_quest_group in questGroupList)
        {
            t_jsonNode.Add(t_quest_group.name_withoutPrefix);
        }
        return t_jsonNode;
    }

    List<data_quest_group_element> JSONArray_to_quest_group_list(JSONNode quest_group_array_node)
    {
        List<data_quest_group_element> t_result = new List<data_quest_group_element>();

        for (int i = 0, i_max = quest_group_array_node.Count; i < i_max; i++)
        {
            // Names that no longer resolve to a group are skipped.
            var t_element = data.ins.quest.Get_Quest_Group_Element(quest_group_array_node[i], false);
            if (t_element != null) 
                t_result.Add(t_element);
        }

        return t_result;
    }

    //적정 퀘스트 상태 도달 시 doing <-> done list update
    public void Refresh_Quest_List()
    {
        List<data_quest_group_element> t_quest_group_list = data.ins.quest.quest_group_list;
        for (int i = 0; i < t_quest_group_list.Count; i++)
        {
            var t_quest_group = t_quest_group_list[i];

            // Groups that are not activated are left out of both lists.
            if (t_quest_group.isActivated == false) continue;

            switch (t_quest_group.currentStatus)
            {
                case data_quest_group_element.Status.Doing:
                // Completed groups stay in doing until their reward is claimed. This method only
                // adds, so removal from doing happens in Finish_Quest_Group.
                case data_quest_group_element.Status.Completed:
                    
                    if (doing.Contains(t_quest_group) == false)
                        doing.Add(t_quest_group);
                    break;

                case data_quest_group_element.Status.Done:
                    
                    if (done.Contains(t_quest_group) == false)
                        done.Add(t_quest_group);
                    break;
            }
        }
    }

    //스탯 계산
    public float Get_Buff_Stat_Sum()
    {
        float sum = 0;

        foreach (var questGroup in data.ins.quest.quest_group_list)
        {
            // The sum reads status from data, not from the done list. Two Done groups with 0.1 and
            // 0.05 give 0.15.
            if (questGroup.currentStatus == data_quest_group_element.Status.Done)
            {
                sum += questGroup.reward_status_mult;
            }
        }

        return sum;
    }
    public void tryInitialize()
    {
        // Initialization is just a refresh of both lists.
        Refresh_Quest_List();
    }

    public void Finish_Quest_Group(data_quest_group_element quest_group_to_finish, Vector3 pos_effect)
    {
        // Only a Completed group can be finished; its reward goes through Add_Mail with the
        // "mail_added" key.
        if (quest_group_to_finish.currentStatus != data_quest_group_element.Status.Completed) return;
        doing.Remove(quest_group_to_finish);
        done.Add(quest_group_to_finish);

        player.ins.currency.Add_Mail(quest_group_to_finish.quest_group_reward, pos_effect, false, "mail_added");
    }

    //보상을 받을 수 있는 퀘스트 그룹이 존재하는가?
    public bool Has_completedGroup()
    {
        // Only groups in doing are checked.
        var t_completedGroup = doing.Where(groups => groups.currentStatus == data_quest_group_element.Status.Completed).FirstOrDefault();

        if (t_completedGroup != null)
            return true;
        return false;
    }
}
