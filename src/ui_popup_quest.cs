/*
 * Shows one quest inside the popup queue. Open activates the object, stores the quest and its
 * popup state, and calls Refresh_UI. Refresh_UI fills every widget from the quest data and from
 * player.ins.quest progress, and it runs again on each Refresher.UI event while the object is
 * enabled. Claiming the reward and closing both advance the queue with ui.ins.popup.Next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

/// <summary>
/// One quest: its text, a row for the task and one for the place to report at (each with a
/// shortcut), the rewards and the button that claims them.
/// </summary>
public class ui_popup_quest : MonoBehaviour
{
    public Image img_npc;
    public HyperText text_title;
    public HyperText text_info;
    public GameObject img_new;
    public ui_popup_quest_option option_task;
    public ui_popup_quest_option option_place;
    public HyperText text_reward;
    public Button button_reward;

    data_quest_element quest;
    ui_popup.State state;

    /// <summary>
    /// Subscribing only while enabled means hidden popups never redraw.
    /// </summary>
    void OnEnable() { Refresher.UI.AddListener(Refresh_UI); }

    void OnDisable() { Refresher.UI.RemoveListener(Refresh_UI); }

    public void Open(data_quest_element quest, ui_popup.State state)
    {
        gameObject.SetActive(true);
        this.quest = quest;
        this.state = state;
        Refresh_UI();
    }

    void Refresh_UI()
    {
        // The UI event can fire after SetActive(true) in Open has subscribed but before a quest is
        // assigned; this guard returns early in that case.
        if (quest == null) return;
        player_quest q = player.ins.quest;

        // Quests without their own NPC show the default NPC's small icon.
        img_npc.sprite = (quest.info_npc != null ? quest.info_npc : data.ins.npc.Get_Default).icon_small;
        text_title.text = quest.name.get_language();
        // The description key is the quest name with an "info_" prefix; a quest named "q1" reads
        // "info_q1".
        text_info.text = ("info_" + quest.name).get_language();
        img_new.SetActive(state == ui_popup.State.isNew);

        option_task.gameObject.SetActive(quest.task.isExist);
        if (quest.task.isExist)
            option_task.Refresh("quest_task".get_language(quest.task.so.name.get_language(), q.Get_task_num(quest), quest.task.num),
                q.Get_task_Finished(quest), quest.target_now, quest.player_in_target_dimension);

        option_place.gameObject.SetActive(quest.reward_place != null);
        if (quest.reward_place != null)
            option_place.Refresh("quest_reward_place".get_language(quest.reward_place.name.get_language()),
                q.Player_At_Quest_Reward_Place(quest), quest.reward_place, quest.player_in_target_dimension);

        // Currency rewards come first, then localized skin names, all joined by single spaces.
        text_reward.text = string.Join(" ", quest.reward.Select(r => r.toStringFormat(true)).Concat(quest.reward_skin.Select(s => s.name.get_language())));
        button_reward.interactable = q.Get_Can_Reward(quest);
    }

    public void Click_Reward()
    {
        // The button's world position is passed along with the quest.
        player.ins.quest.Finish_Quest(quest, button_reward.transform.position);
        ui.ins.popup.Next();
    }

    public void Close()
    {
        ui.ins.popup.Next();
    }
}
