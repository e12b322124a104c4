/*
 * Lists the player's in-progress quests as a pool of cells and rebuilds them whenever the shared
 * UI refresh event fires while this object is enabled. Cells are created on demand and never
 * destroyed, and cells beyond the quest count are hidden instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ui_quest : MonoBehaviour
{
	public GameObject cell_prefab;
	public Transform cell_parent;
	public GameObject icon_updown;
	public ScrollRect scrollrect;
	/// <summary>
	/// Only grows, and cell i always shows the i-th quest in sorted order.
	/// </summary>
	private List<ui_quest_cell> cell_pool = new List<ui_quest_cell>();

	private void OnEnable()
	{
        Refresher.UI.AddListener(Refresh_UI);
        // The listener is added first, then one immediate refresh runs if player data is already
        // loaded, so the list is current as soon as the object is enabled.
        if (player.isLoaded) Refresh_UI();
    }

	private void OnDisable()
	{
        Refresher.UI.RemoveListener(Refresh_UI);
    }

	private void Refresh_UI()
	{
		// Quests are ordered by info_type, and OrderBy keeps equal types in their dictionary
		// order.
		var quest_list = player.ins.quest.doing
		                       .OrderBy(quest => quest.Key.info_type)
		                       .Select(quest => quest.Key)
		                       .ToList();

		int quest_total    = quest_list.Count();
		int pool_total     = cell_pool.Count;

		// The loop covers the larger count. For example, 3 quests and 5 cells show cells 0 to 2
		// and hide 3 and 4, while 6 quests and 5 cells create one new cell.
		int total = Mathf.Max(quest_total, pool_total);

		for(int i=0; i<total; i++)
		{
			if(i >= pool_total) // create
			{
				GameObject obj = Instantiate(cell_prefab);
				obj.transform.SetParent(cell_parent, false);
				cell_pool.Add(obj.GetComponent<ui_quest_cell>());
				pool_total++;
			}

			if(i < quest_total)
			{
				cell_pool[i].gameObject.SetActive(true);

				// REFRESH
				cell_pool[i].Refresh(quest_list[i]);
			}
			else
			{
				cell_pool[i].gameObject.SetActive(false);
			}
		}

	}

	void Update()
	{
		// Shows the scroll hint only when the content is taller than the viewport.
		icon_updown.SetActive(scrollrect.content.rect.height > scrollrect.viewport.rect.height);
	}
}
