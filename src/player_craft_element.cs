/*
 * Tracks one crafting element's progress: the current level and the items deposited toward that
 * level's requirement list, both read from and written back to the same JSON shape. Items go in
 * one at a time through Add_item, isFull compares deposits with element.needs[lv], and Done raises
 * the level and empties the deposits once every need is met. When lv reaches the count of needs,
 * the element counts as finished and the mutating methods return without change.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_craft_element {
	public data_craft_element element;
	public ObscuredInt lv;
	public ItemNumPair_List items;
	
	/// <summary>
	/// Missing keys leave lv at zero and items as an empty list.
	/// </summary>
	public player_craft_element(data_craft_element data, JSONNode json) {
		element = data;

		lv = 0;
		if(json["lv"] != null) {
			lv = json["lv"].AsInt;
		}

		items = new ItemNumPair_List();
		if(json["items"] != null) {
			items = new ItemNumPair_List(json["items"]);
		}

	}

	public JSONNode toJson() {
		JSONNode out_node = new JSONClass();
		out_node["lv"].AsInt = lv;

		out_node["items"] = items.Get_Json();

		return out_node;
	}

	public bool Need_item(data_item_element item) {
		if(element.needs.Count <= lv.GetDecrypted()) {
			return false;
		}

		int need = element.needs[lv].Get_num(item);
		int has = items.Get_num(item);
		return need > has;
	}

	public void Add_item(data_item_element item) {
		if(element.needs.Count <= lv.GetDecrypted()) {
			return;
		}
		items.Add(new ItemNumPair(item, 1));
	}

	public void Done() {
		if(element.needs.Count <= lv.GetDecrypted()) {
			return;
		}

		if(isFull) {
			lv ++;
			items.lists.Clear();
		}
	}

	public bool isFull {
		get {
			bool isFull = true;
			if(lv < element.needs.Count) {
				foreach(var need in element.needs[lv].lists) {
					if(items.Get_num(need.element) < need.num) {
						isFull = false;
						break;
					}
				}
			}

			return isFull;
		}
	}

	public ItemNumPair_List Get_Needs() {
		if(element.needs.Count <= lv)
			return null;

		return element.needs[lv];
	}

	/// <summary>
	/// rate is the total owned over the total needed across all requirements; e.g. needs of 4 and 6
	/// with 2 and 3 owned give 5/10 = 0.5.
	/// </summary>
	public List<ItemNeedOwnPair> Get_NeedOwnPairs(out float rate) 
	{
		rate = 0f; // Rate of Owning Need Progress
		int totalNeed = 0;
		int totalOwn = 0;
		
		var needs = this.Get_Needs();
		if(needs == null)
			return null;

		List<ItemNeedOwnPair> result = new List<ItemNeedOwnPair>();
		foreach(var need in needs.lists)
		{
			int ownNum = this.items.Get_num(need.element);
			result.Add(new ItemNeedOwnPair(need.element, need.num, ownNum));
			totalNeed += need.num;
			totalOwn += ownNum;
		}
		rate = (float)totalOwn / (float)totalNeed;
		return result;
	}

	public void Godmod_Full() {
		if (!godmod.ins.isGodmod) return;
		items = new ItemNumPair_List();
		foreach(var need in element.needs[lv].lists) items.Add(need);
	}
}
