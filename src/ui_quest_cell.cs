/*
 * Displays one quest row. Refresh stores the quest and sets its npc icon, a done marker when the
 * reward can be claimed, and a progress bar filled from the task finish rate. A click opens the
 * popup for the stored quest.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

// each quest display
public class ui_quest_cell : MonoBehaviour
{
	public GameObject obj_progress;
	public GameObject obj_done;
	public Image img_npc;
	public Image    img_progress;

	private data_quest_element quest;

	public void Refresh(data_quest_element quest)
	{
		this.quest = quest;

		// npc
		if(quest.info_npc != null)
		{
			img_npc.sprite = quest.info_npc.icon_small;
		}
		else
		{
			// Falls back to the default npc's small icon when the quest has no npc.
			img_npc.sprite = data.ins.npc.Get_Default.icon_small;
		}

		// progress
		if(player.ins.quest.Get_Can_Reward(quest))
		{
			obj_done.SetActive(true);
		}
		else obj_done.SetActive(false);

		// The progress bar is shown only when the quest has a task or a reward place.
		if(quest.task.isExist || quest.reward_place != null)
		{
			obj_progress.SetActive(true);
			img_progress.fillAmount = player.ins.quest.Get_task_Finish_rate(quest);
		}
		else obj_progress.SetActive(false);

	}

	public void OnClick()
	{
		// Ignores clicks that arrive before the first Refresh.
		if(quest == null) return;

		ui.ins.popup.Add_Quest(quest, ui_popup.State.none);
	}
}
