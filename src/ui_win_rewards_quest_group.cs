/*
 * Shows one quest group cell: its localized title, then either a reward button or a
 * completed/total child count depending on the group's status, and whether this group is the one
 * currently opened in the quest window. Pressing the reward button finishes the group through the
 * player's quest-group data, redraws this cell and broadcasts a UI refresh. Pressing the cell asks
 * the quest window to open or close the group, and the window then places that group's quest cells
 * under quest_cells_parent.
 */
using UnityEngine;
using UnityEngine.UI;



public class ui_win_rewards_quest_group : SimplePool_element<data_quest_group_element>
{

    public Text text_title;
    public Text text_progress;

    public ui_button button_reward;
    public Image img_reward;
    public Text text_reward;

    public Image img_isOpened;
    public Image img_isClosed;



    // 열렸을 때, 보여주는 부모 트랜스폼
    public Transform quest_cells_parent;



    public CanvasGroup canvas_group;



    public override void Instantiate()
    {
        Refresh_Quest_Group(Data);
    }

    public void Refresh_Manual()
    {
        Refresh_Quest_Group(Data);
    }

    private void Refresh_Quest_Group(data_quest_group_element quest_group)
    {
        text_title.text = stringFormat.get_language(quest_group.name);


        // 현재 상태에 맞게 UI 변경
        if (quest_group.currentStatus == data_quest_group_element.Status.Completed)
        {
            // Completed means the reward is ready: the button is shown and enabled with the reward
            // currency's icon and text, and the count is hidden.
            button_reward.gameObject.SetActive(true);
            button_reward.interactable = true;

            img_reward.sprite = quest_group.quest_group_reward.currency.icon;
            text_reward.text = quest_group.quest_group_reward.toStringFormat(false);

            text_progress.gameObject.SetActive(false);
        }
        else if (quest_group.currentStatus == data_quest_group_element.Status.Doing)
        {
            button_reward.gameObject.SetActive(false);
            text_progress.gameObject.SetActive(true);

            text_progress.text = string.Format("( {0} / {1} )", quest_group.completed_child_quest_count, quest_group.total_child_quest_count);
        }
        else if (quest_group.currentStatus == data_quest_group_element.Status.Done)
        {
            button_reward.gameObject.SetActive(false);
            text_progress.gameObject.SetActive(true);

            // Done shows the same count as Doing, wrapped in the green tag.
            text_progress.text = string.Format("<green>( {0} / {1} )</green>", quest_group.completed_child_quest_count, quest_group.total_child_quest_count);
        }
        else
        {
            // Any other status only hides the reward button, and the progress text keeps whatever
            // visibility it already had.
            button_reward.gameObject.SetActive(false);
        }


        // 현재 그룹의 선택 아이콘 표시
        var isSelected = (ui_win_rewards_quest.ins.group_selected == quest_group);

        // Exactly one of the two icons is active: the opened icon for the window's selected group,
        // the closed icon for every other group.
        img_isOpened.gameObject.SetActive(isSelected);
        img_isClosed.gameObject.SetActive(!isSelected);
    }


    /// <summary>
    /// 그룹 레벨, 보상 버튼 눌렀을 때 이벤트 호출
    /// </summary>
    public void OnClick_GroupReward()
    {
        player.ins.quest_group.Finish_Quest_Group(Data, this.button_reward.transform.position);
        // This cell is redrawn first, and then every listener redraws through the broadcast.
        Refresh_Manual();
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// 해당 그룹 클릭 시, 현재 그룹에 해당하는 퀘스트 목록을 보여주기 위한 이벤트 호출
    /// </summary>
    public void OnClick_ShowQuest()
    {
        // Open_group clears the selection when this group is already selected and otherwise
        // selects it, then broadcasts a UI refresh.
        ui_win_rewards_quest.ins.Open_group(this);
    }
}
