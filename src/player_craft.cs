/*
 * Keeps the player's crafting level for each crafting element in the game data. The Load event
 * rebuilds the list from the player's JSON, and the Save event writes it back, keyed by each
 * element's prefix-less name. Lookups, the level sum and the godmode toggle all read the list
 * built by Load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class player_craft : MonoBehaviour {
	public	List<player_craft_element>	elements;

	private void Awake() {
		Refresher.Save.AddListener(Save);
		Refresher.Load.AddListener(Load);
	}

	public void Load() {
		elements = new List<player_craft_element>();

		foreach (data_craft_element element in data.ins.craft.elements) {
			elements.Add(new player_craft_element(element, player.ins.json["craft"][element.name_withoutPrefix]));
		}
	}

	public void Save() {
		player.ins.json["craft"] = new SimpleJSON_Ex.JSONClass();

		foreach (player_craft_element item in elements) {
			player.ins.json["craft"][item.element.name_withoutPrefix] = item.toJson();
		}
	}

	public player_craft_element Get_element(data_craft_element element) {
		return elements.Where(el => el.element == element).FirstOrDefault();
	}

	public player_craft_element Get_element(string name) {
		// Unlike the overload above, First() throws when no element has this name instead of
		// returning null.
		return elements.Where(el => el.element.name == name).First();
	}

	/// <summary>
	/// Sums the levels of entries whose element is in list, for example levels 2 and 3 give 5, and
	/// an empty list gives 0.
	/// </summary>
	public int Get_level_sum(List<data_craft_element> list) {
		IEnumerable<int> query = elements.Where(element => list.Contains(element.element)).Select(element => (int)element.lv);
		return query.Sum();
	}

	/// <summary>
	/// Acts as a toggle in godmode: if any element is below its max, which is needs.Count, every
	/// element is raised to its max, and if all are already at max, every element is reset to 0.
	/// </summary>
	public void Godmod_All() {
		if (!godmod.ins.isGodmod) return;

		bool maxCheck = true;

		foreach (var item in elements) {
			if (item.lv != item.element.needs.Count) {
				maxCheck = false;
				item.lv = item.element.needs.Count;
			}
		}

		if (maxCheck) {
			foreach (var item in elements) {
				item.lv = 0;
			}
		}
	}
}
