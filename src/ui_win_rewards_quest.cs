using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;




/// <summary>
/// Quest window: lists unlocked quest groups sorted by type, and shows the quests of at most one
/// open group under that group's cell.
/// </summary>
public class ui_win_rewards_quest : MonoBehaviour
{
    // 그룹을 생성할 오브젝트 풀
    SimplePool<data_quest_group_element> pool_group;

    public GameObject pool_group_prefab;
    public Transform pool_group_parent;

    // 퀘스트 현황 텍스트
    public Text text_status;

    
    // 그룹 하나만 열리기에, 라인을 계산해서 생성할 풀
    SimplePool<int> pool_group_lines;
    public GameObject pool_group_line_prefab;

    // 퀘스트를 생성할 오브젝트 풀
    SimplePool<data_quest_element> pool_quest;
    public GameObject pool_quest_prefab;
    
    public static ui_win_rewards_quest ins;

    private void Awake()
    {
        // Line separators and group cells share one parent, so the order in which they are added
        // decides where each line sits between the groups.
        pool_group_lines = new SimplePool<int>(pool_group_line_prefab, pool_group_parent, false);
        pool_group = new SimplePool<data_quest_group_element>(pool_group_prefab, pool_group_parent, false);
        // Quest cells default to this transform and are moved under the open group's cell when
        // refresh_selected_group finds it.
        pool_quest = new SimplePool<data_quest_element>(pool_quest_prefab, transform, false);
        
        // Only the first instance becomes the static reference; group cells read group_selected
        // through it.
        if (ins == null)
            ins = this;

        initialize();
    }
    private void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded)
            Refresh_UI();
    }

    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);

        // Clears the open group and all pooled cells so the next OnEnable rebuilds from scratch.
        initialize();
    }

    private void initialize()
    {
        group_selected = null;

        pool_quest.Destroy_All();
        pool_group.Destroy_All();
        pool_group_lines.Destroy_All();
    }

    private void Refresh_UI()
    {
        // Groups keep the order of quest_group_list inside each type.
        var total_quest_groups = get_group_targets();
        view_quest_groups_by_types(total_quest_groups);

        text_status.text = stringFormat.get_language("questgroup_status", player.ins.quest_group.Get_Buff_Stat_Sum() * 100f);

        // With no open group, any quest cells left over from a closed group are removed.
        if (group_selected != null)
        {
            refresh_selected_group();
        }
        else
        {
            pool_quest.Destroy_All();
        }
    }
    /// <summary>
    /// Redraws only the cell of the quest's parent group, and does nothing while the window is
    /// inactive or that group has no cell.
    /// </summary>
    public void Refresh_Target_UI(data_quest_element quest)
    {
        // 갱신 중 데이터가 삭제되며 퀘스트 당 데이터 제거 등을 하기에, 오류 발생을 무시하기 위한 nullcheck
        if (quest.parent_group != null 
            && this.gameObject.activeSelf 
            && pool_group.Get_Element(quest.parent_group) != null)
        {
            pool_group.Get_Element(quest.parent_group).GetComponent<ui_win_rewards_quest_group>().Refresh_Manual();
        }
    }



    /// <summary>
    /// 해금된 그룹만 리턴
    /// </summary>
    private List<data_quest_group_element> get_group_targets()
    {
        List<data_quest_group_element> quest_group_list = data.ins.quest.quest_group_list;

        List<data_quest_group_element> unlocked_list = new List<data_quest_group_element>();
        for (int i = 0; i < quest_group_list.Count; i++)
        {
            if (quest_group_list[i].isActivated)
            {
                unlocked_list.Add(quest_group_list[i]);
            }
        }

        return unlocked_list;
    }


    /// <summary>
    /// 현재 열려 있는 그룹의 퀘스트들만 출력
    /// </summary>
    private void refresh_selected_group()
    {
        // Quest cells are rebuilt on every refresh, not reused by key.
        pool_quest.Destroy_All();

        var group_ui_parent = get_quest_parent(group_selected);
        var group_quests = get_selected_group_quests(group_selected);

        if (group_ui_parent != null)
        {
            pool_quest.Use_withList(group_quests, group_ui_parent.quest_cells_parent);
        }
        else 
        {
            pool_quest.Use_withList(group_quests);
        }
    }
    private List<data_quest_element> get_selected_group_quests(data_quest_group_element group_selected)
    {
        List<data_quest_element> total_quests = new List<data_quest_element>();
        // Copies the list first, so changes to the source during the loop do not affect this pass.
        total_quests.AddRange(data.ins.quest.quest_list);

        List<data_quest_element> target_quests = new List<data_quest_element>();
        for (int i = 0; i < total_quests.Count; i++)
        {
            if (total_quests[i].parent_group == group_selected)
            {
                target_quests.Add(total_quests[i]);
            }
        }

        return target_quests;
    }







    /// <summary>
    /// 타입을 보고 미리 분류된 그룹들을 출력(체력, 스테이지, 등)
    /// </summary>
    /// <param name="total_quest_groups"></param>
    private void view_quest_groups_by_types(List<data_quest_group_element> total_quest_groups)
    {
        // Assumes the Type values run from 0 to count-1 with no gaps, because each index is cast
        // straight back to Type.
        int type_size = System.Enum.GetNames(typeof(data_quest_group_element.Type)).Length;

        var non_empty_res = new List<List<data_quest_group_element>>();
        for (int i = 0; i < type_size; i++)
        {
            List<data_quest_group_element> title_group_list = groups_of_type((data_quest_group_element.Type)i, total_quest_groups);

            if (title_group_list.Count > 0)
                non_empty_res.Add(title_group_list);
        }

        // A group unlocked since the last refresh belongs in its type's place, so the cells and
        // lines are laid out again from the top.
        if (pool_group.element_using_count != total_quest_groups.Count)
        {
            pool_group.Destroy_All();
            pool_group_lines.Destroy_All();
        }

        // Types with no unlocked group are skipped, so no line is drawn for them.
        Add_Elements(non_empty_res);
    }
    private void Add_Elements(List<List<data_quest_group_element>> non_empty_quest_group_lists)
    {
        for (int list_index = 0; list_index < non_empty_quest_group_lists.Count; list_index++)
        {
            var quest_group_list = non_empty_quest_group_lists[list_index];        

            for (int quest_index = 0; quest_index < quest_group_list.Count; quest_index++)
            {
                // Group cells are keyed by their data, so a refresh with no newly unlocked group
                // adds none.
                if (pool_group.Get_Element(quest_group_list[quest_index]) == null)
                {
                    pool_group.Add_Use(quest_group_list[quest_index]);
                }
            }

            // 오브젝트 풀이, 그룹이 추가될 때마다 맨 아래 라인을 생성
            if(pool_group_lines.element_using_count < non_empty_quest_group_lists.Count - 1)
                pool_group_lines.Add_Use(0);
        }
    }

    
    
    /// <summary>
    /// 같은 타입을 가지는 그룹 리스트를 리턴(체력, 스테이지, 등...)
    /// </summary>
    /// <param name="target_type"></param>
    /// <param name="total_quest_groups"></param>
    /// <returns></returns>
    private List<data_quest_group_element> groups_of_type(data_quest_group_element.Type target_type, List<data_quest_group_element> total_quest_groups)
    {
        List<data_quest_group_element> res = new List<data_quest_group_element>();
        for (int i = 0; i < total_quest_groups.Count; i++)
        {
            if (target_type == total_quest_groups[i].type)
            {
                res.Add(total_quest_groups[i]);
            }
        }

        return res;
    }



    public data_quest_group_element group_selected { get; private set; }
    /// <summary>
    /// 해당 그룹을 열거나, 닫음
    /// </summary>
    /// <param name="group_target"></param>
    public void Open_group(ui_win_rewards_quest_group group_target)
    {
        if (group_target != null && group_selected != group_target.Data) // 상태가 달 때만 변경(닫기,열기)
        {
            group_selected = group_target.Data;
        }
        else
        {
            group_selected = null;
        }

        // Triggers a full refresh through the listener, which redraws the group icons and the
        // quest list.
        Refresher.UI.Invoke();
    }

    private ui_win_rewards_quest_group get_quest_parent(data_quest_group_element elem)
    {
        // Assumes a cell exists for elem; Get_Element returning null would throw here before the
        // null check in refresh_selected_group.
        return pool_group.Get_Element(elem).gameObject.GetComponent<ui_win_rewards_quest_group>();
    }
}
