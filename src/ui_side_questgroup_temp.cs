/*
 * Logs the status and the completed and total child counts of every in-progress quest group on
 * each UI refresh while enabled. It changes no UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_side_questgroup_temp : MonoBehaviour
{
	/// <summary>
	/// Writes one log line per group, and an empty list writes nothing.
	/// </summary>
	private void DebugQuestGroupStatus(List<data_quest_group_element> quest_group_list)
	{
		foreach (data_quest_group_element quest_group in quest_group_list)
		{
			MyDebug.Log("Quest Group Status : " +
						quest_group.currentStatus + ", " +
						quest_group.completed_child_quest_count + " / " +
						quest_group.total_child_quest_count);
		}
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
	}

	private void Refresh_UI()
	{
		// Reads the live list of groups in progress on each refresh.
		var questGroupDataList = player.ins.quest_group.doing;
		DebugQuestGroupStatus(questGroupDataList);
	}
}
