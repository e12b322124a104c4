/*
 * Keeps the player's quest progress: doing maps each active quest to its task count, and done
 * lists finished quests. Both are rebuilt from player.ins.json on Load and saved by
 * name_withoutPrefix. Add_Task raises the counts of active quests whose task target matches a
 * code, clamped to each task goal. Get_task_Finished and Get_Can_Reward then decide whether
 * Finish_Quest may pay out. Finishing grants rewards, moves the quest to done, adds follow-up
 * quests and refreshes quest groups and UI, sometimes after a cutscene. Changes to doing are
 * followed by Set_Doing_Place, which caches the places targeted by active quests.
 */
using SimpleJSON_Ex;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class player_quest : MonoBehaviour
{
    void Awake()
    {
        // doing and done are created in Load, so the other methods rely on a Load event having
        // fired first.
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public Dictionary<data_quest_element, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> doing { get; private set; }
    public List<data_quest_element> done { get; private set; }
    public List<data_place_element> doing_place { get; private set; }

    void Load()
    {
        doing = new Dictionary<data_quest_element, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt>();
        var keys = player.ins.json["quest"]["doing"].Keys;
        foreach (string key in keys)
        {
            var element = data.ins.quest.Get_Quest_Element(key, false);
            // Unknown keys come back null and are skipped; if a quest appears twice, the first
            // count is kept.
            if (element != null && !doing.ContainsKey(element))
                doing.Add(element, player.ins.json["quest"]["doing"][key].AsInt);
        }
        done = new List<data_quest_element>();
        for (int i = 0, i_max = player.ins.json["quest"]["done"].Count; i < i_max; i++)
        {
            var element = data.ins.quest.Get_Quest_Element(player.ins.json["quest"]["done"][i], false);
            if (element != null)
                done.Add(element);
        }

        Set_Doing_Place();
    }

    void Save()
    {
        // doing is replaced with a fresh object, so quests that are no longer active drop out of
        // the save.
        player.ins.json["quest"]["doing"] = new JSONClass();
        foreach (KeyValuePair<data_quest_element, CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> pair in doing)
        {
            player.ins.json["quest"]["doing"][pair.Key.name_withoutPrefix].AsInt = pair.Value;
        }
        var done_save = new JSONArray();
        foreach (data_quest_element element in done)
        {
            done_save.Add(element.name_withoutPrefix);
        }
        // Done is rebuilt as a fresh array each save.
        player.ins.json["quest"]["done"] = done_save;
    }

    void Set_Doing_Place()
    {
        doing_place = new List<data_place_element>();
        var doing_place_list = doing.Keys.ToList();
        for (int i = 0, i_max = doing_place_list.Count; i < i_max; i++)
        {
            var place = doing_place_list[i].target_now;
            // A place is listed only if its quest has a non-null target_now and the player is in
            // the quest's target dimension.
            if (place != null && doing_place_list[i].player_in_target_dimension)
                doing_place.Add(place);
        }
    }

    public bool Is_Completed_Quest(data_quest_element quest)
    {
        return done.Contains(quest);
    }

    public int Get_task_num(data_quest_element quest)
    {
        // Done quests are checked first, because they no longer have an entry in doing yet report
        // their full goal.
        if (done.Contains(quest)) return quest.task.num;
        if (!doing.ContainsKey(quest)) return 0;
        // A quest with no task reports a count of 0, but Get_task_Finished treats it as finished.
        if (!quest.task.isExist) return 0; // 해금 관련 thanks 등 퀘스트
        // 스킨 퀘스트의 경우 장착을 확인한다.
        if (quest.task.so is data_skin_element)
        {
            var skin = quest.task.so as data_skin_element;
            if (player.ins.skin.selected[skin.type] == skin) return quest.task.num;
            else return 0;
        }
        return doing[quest];
    }
    public float Get_task_Finish_rate(data_quest_element quest)
    {
        // Done quests give 0 here because they are not in doing. An active quest with 3 of 5 gives
        // 0.6, and a task-less one gives 1.
        if (!doing.ContainsKey(quest)) return 0;
        if (quest.task.isExist) {
            return Mathf.Clamp01((float)Get_task_num(quest) / (float)quest.task.num);
        } else {
            return 1f;
        }
    }
    public bool Get_task_Finished(data_quest_element quest)
    {
        if (done.Contains(quest)) return true;
        if (!doing.ContainsKey(quest)) return false;
        if (!quest.task.isExist) return true; // 해금 관련 thanks 등 퀘스트
        if (Get_task_num(quest) < quest.task.num) return false;
        return true;
    }

    public bool Get_Can_Reward(data_quest_element quest)
    {
        if (done.Contains(quest)) return false;
        if (!Get_task_Finished(quest)) return false;
        if ((bool)quest.reward_disabled)
            return false;

        return Player_At_Quest_Reward_Place(quest);
    }

    public bool Player_At_Quest_Reward_Place(data_quest_element quest)
    {
        // The place check applies only while the quest is unfinished and has a reward_place; the
        // player's ship must be at that place and in the target dimension.
        if (!done.Contains(quest) && quest.reward_place != null)
        {
            if (!player.ins.ship.isPlace(quest.reward_place) || !quest.player_in_target_dimension)
                return false;
        }

        return true;
    }

    public void Add_Quest_List(List<data_quest_element> quest_list)
    {
        foreach (var quest in quest_list)
        {
            Add_Quest(quest);
        }
    }
    public void Add_Quest(data_quest_element quest)
    {
        if (doing.ContainsKey(quest)) return;
        if (done.Contains(quest)) return;
        if (quest.init_condition.init_type == QuestInitCondition.QuestInitType.Prev_Quest &&
            quest.init_condition.init_quest != null)
        {
            // A Prev_Quest prerequisite must already be in done, or the quest is silently not
            // added.
            if (!done.Contains(quest.init_condition.init_quest)) return;
        }
        doing.Add(quest, 0);
        if (quest.info_type == data_quest.Type.journal)
        {
            // Journal quests finish as soon as they are added, because Finish_Quest skips the
            // reward check for them. They are still sent to the popup afterwards.
            Finish_Quest(quest, ui.ins.popup.transform.position);
        }
        ui.ins.popup.Add_Quest(quest, ui_popup.State.isNew);

        Set_Doing_Place();
    }
    public void Add_Encount_Quest()
    {
        var keys = doing.Keys;
        foreach (var key in keys)
        {
            // Only one encount quest may be active at a time.
            if (key.info_type == data_quest.Type.encount) return;
        }

        // Candidates are Random_Encount quests whose condition passes, and one is picked
        // uniformly. Encount quests are never put in done, so they can come back.
        var encounts = data.ins.quest.quest_list.Where(que => que.init_condition.init_type == QuestInitCondition.QuestInitType.Random_Encount && que.init_condition.checkCondition()).ToList();
        var encounts_count = encounts.Count;
        if (encounts_count > 0)
        {
            var rand = UnityEngine.Random.Range(0, encounts_count);
            Add_Quest(encounts[rand]);
        }
    }

    public void Finish_Quest(data_quest_element quest, Vector3 effect_pos)
    {
        if (quest.info_type != data_quest.Type.journal && !Get_Can_Reward(quest)) return;

        // The reward steps are wrapped in an action so they can be passed to the cutscene player
        // instead of running at once.
        Action action = new Action(() =>
        {
            player.ins.currency.Adds(quest.reward, effect_pos, false);
            player.ins.skin.Adds(quest.reward_skin, Vector3.zero, true);
            doing.Remove(quest);
            //encount 퀘스트는 완료 목록에 남기지 않음
            if (quest.info_type != data_quest.Type.encount) done.Add(quest);

            // Next quests go through Add_Quest, and this quest is already in done, so their
            // Prev_Quest checks on it pass.
            Add_Quest_List(data.ins.quest.Get_Next_Quest_list(quest));

            Set_Doing_Place();
            // Groups are refreshed after done is updated, so group status can reflect this quest.
            player.ins.quest_group.Refresh_Quest_List();
            if (ui_win_rewards_quest.ins != null)
                ui_win_rewards_quest.ins.Refresh_Target_UI(quest);


            //【튜토리얼】 퀘스트 끝났을 때 튜토리얼 알림
            if (quest.tutorial_after_quest_done != null) ui.ins.popup.Add_tutorial(quest.tutorial_after_quest_done.name);

            Refresher.UI.Invoke();
            Refresher.Skin.Invoke();
        });
        //【컷씬】 보상 있으면 컷씬추가
        if (quest.reward_cutscene != null && !player.ins.cutscene.list.Contains(quest.reward_cutscene))
            player.ins.cutscene.Show(quest.reward_cutscene, action);
        else action();
    }

    public void Add_Task(string code, int num)
    {
        var keys = doing.Keys;
        var select = keys.Where((key) => {
            // A quest matches when its task target's name equals code and the player is in the
            // task's target dimension.
            return key.task.so != null && key.task.so.name == code && key.task.player_in_target_dimension;
        }).ToList();
        var select_count = select.Count;
        for (int i = 0; i < select_count; i++)
        {
            // With count 4, goal 5 and num 3, the result is clamped to 5. A negative num can lower
            // the count, but not below 0.
            doing[select[i]] = Mathf.Clamp(doing[select[i]] + num, 0, select[i].task.num);
        }

        Set_Doing_Place();
    }
    public bool Has_Task(string code, out bool allDone)
    {
        var keys = doing.Keys;

        var select = keys.Where((key) => {
            return key.task.so != null && key.task.so.name == code && key.task.player_in_target_dimension;
        }).ToList();
        allDone = true;
        foreach (var e in select)
        {
            if (!Get_task_Finished(e))
            {
                allDone = false;
                break;
            }
        }

        // The result says whether any quest matched; allDone stays true when none do.
        return select.Count > 0;
    }
    public bool Has_Tasks(List<string> codes, out bool allDone)
    {
        var select = doing.Keys.Where((key) => {
            // This works like Has_Task but matches against any of several codes.
            return key.task.so != null && codes.Contains(key.task.so.name) && key.task.player_in_target_dimension;
        }).ToList();

        allDone = true;
        foreach (var e in select)
        {
            if (!Get_task_Finished(e))
            {
                allDone = false;
                break;
            }
        }

        return select.Count > 0;
    }

    public void Godmod_TaskDone(data_quest_element quest)
    {
        if (!godmod.ins.isGodmod) return;
        if (!doing.ContainsKey(quest)) return;

        // The count is set to the goal, but the quest is not finished; Finish_Quest is still
        // needed.
        doing[quest] = quest.task.num;
        Set_Doing_Place();
        Refresher.UI.Invoke();
    }

    public void Godmod_QuestAll()
    {
        done.Clear();
        doing.Clear();

        // Every quest defined in data is marked done and nothing is left active.
        done = new List<data_quest_element>(data.ins.quest.quest_list);
        Set_Doing_Place();
    }
}
