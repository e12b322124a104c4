/*
 * Migrates a saved player JSON string to the current layout. Each block checks the stored
 * "version" and, when it is below its threshold, renames, moves or restructures keys. The blocks
 * run in ascending order and each works on the output of the earlier ones, so a new step belongs
 * at the end. Nothing here writes "version", and the migrated tree is returned as a node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON_Ex;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class player_refiner {
	public static JSONNode Refine(string data_now) {
		JSONNode node = JSONNode.Parse(data_now);

		// Resets rank, puts the ship at the default position from settings, clears its place and
		// drops the record object.
		if (node["version"].AsFloat < 1f) {
			node["character"]["rank"].AsInt = 0;
			node["ship"]["position"]["x"].AsFloat = data.ins.setting.default_position.x;
			node["ship"]["position"]["y"].AsFloat = data.ins.setting.default_position.y;
			node["ship"]["place"].Value = string.Empty;
			node.Remove("record");

			Debug.Log("v1");
		}

		if (node["version"].AsFloat < 1.103f) {
			// Copies the old coupon starter flag into both new setting flags before the whole
			// coupon object is removed.
			node["setting"]["starter_rewarded"].AsBool = node["coupon"]["coupon_starter"].AsBool;
			node["setting"]["starter"].AsBool = node["coupon"]["coupon_starter"].AsBool;
			node.Remove("coupon");

			Debug.Log("v1.103");
		}

		if (node["version"].AsFloat < 1.105f) {
			// Folds starter into starter_rewarded: a true starter sets it true, a false one leaves
			// it as it was, and starter is then removed.
			if (node["setting"]["starter"].AsBool) {
				node["setting"]["starter_rewarded"].AsBool = true;
			}

			node["setting"].Remove("starter");
		}

		if (node["version"].AsFloat < 1.12f) {
			// Turns the flat array of item names into objects, so "item_rod" becomes
			// {"e":"rod","l":false}.
			if (node["inven"]["item"] != null) {
				JSONNode items = node["inven"]["item"];
				node["inven"]["item"] = new JSONArray();

				int items_count = items.Count;
				for (int i = 0 ; i < items_count ; i++) {
					JSONNode temp = new JSONClass();
					temp["e"] = items[i].Value.Replace("item_", string.Empty);
					temp["l"].AsBool = false;
					node["inven"]["item"].Add(temp);
				}
			}

			if (node["fish"] != null) {
				JSONNode fish = node["fish"];
				node["fish"] = new JSONClass();

				// Splits each old fish key on underscores and nests its value by the second and
				// third parts, so "fish_boss_000": 4 becomes fish.boss["000"] = 4; keys that do
				// not split into exactly three parts are dropped.
				string[] keys = fish.Keys.ToArray();
				int keys_count = keys.Length;

				for (int i = 0 ; i < keys_count ; i++) {
					string[] key = keys[i].Split('_');
					if (key.Length == 3) {
						node["fish"][key[1]][key[2]].AsInt = fish[keys[i]].AsInt;
					}
				}
			}
		}

		if (node["version"].AsFloat < 1.2f) {
			// Copies the monument mastery value into portal and keeps the old key.
			if (node["mastery"]["mastery_monument"] != null) {
				node["mastery"]["mastery_portal"].AsInt = node["mastery"]["mastery_monument"].AsInt;
			}

			// A save that received the starter gets a starter_000 purchase record and a mail worth
			// 150 cur_gem, with either array created when missing.
			if (node["setting"]["starter_rewarded"] != null && node["setting"]["starter_rewarded"].AsBool) {
				if (node["iap"]["purchased"] == null) {
					node["iap"]["purchased"] = new JSONArray();
				}

				node["iap"]["purchased"].Add("starter_000");

				if (node["mail"] == null) {
					node["mail"] = new JSONArray();
				}

				node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_gem\",\"num\":150},\"text\":\"초급 스타터팩 상향에 따른 추가 보상.\"}"));
			}
		}

		if (node["version"].AsFloat < 1.24f) {
			string text = string.Empty;
			List<string> items = new List<string>();
			JSONNode temp;

			int items_count = 0;

			// Replaces text across the whole serialized tree, so every occurrence in keys and
			// values alike changes, including ones inside longer words.
			text = node.ToString();
			text = text.Replace("halloween", "events_001");
			text = text.Replace("exam", "events_002");
			node = JSONNode.Parse(text);

			items = node["skill"]["skill"].Keys.ToList();
			temp = new JSONClass();
			items_count = items.Count;

			// Replaces the skill object with entries keyed without the "skill_" prefix, each
			// holding its time, so skill.skill["skill_dash"] = 3.5 becomes skill["dash"]["time"] =
			// 3.5.
			for (int i = 0 ; i < items_count ; i++) {
				temp[items[i].Replace("skill_", string.Empty)] = new JSONClass();
				temp[items[i].Replace("skill_", string.Empty)]["time"].AsFloat = node["skill"]["skill"][items[i]].AsFloat;
			}

			node["skill"] = temp;

			text = node["quest"].ToString();
			text = text.Replace("quest_", string.Empty);
			node["quest"] = JSONNode.Parse(text);

			items = node["skin"].Keys.ToList();
			items_count = items.Count;

			// For each skin category, strips the "skin_<category>_" prefix from its entries and
			// its selected value, so in category "hat" the value "skin_hat_red" becomes "red".
			foreach (var item in items) {
				text = node["skin"][item].ToString();
				text = text.Replace(string.Format("skin_{0}_", item), string.Empty);
				node["skin"][item] = JSONNode.Parse(text);
				node["skin_selected"][item] = node["skin_selected"][item].Value.Replace(string.Format("skin_{0}_", item), string.Empty);
			}
		}

		// Uses <=, so a save at exactly 1.26 also runs this block. Each part runs only when its
		// old flat field is present, and it reads the values before removing the object, because
		// only the copied fields survive under "base".
		if (node["version"].AsFloat <= 1.26f) {
			if (node["character"]["rank"] != null) {
				int rank = node["character"]["rank"].AsInt;
				int lv = node["character"]["lv"].AsInt;
				int rod_lv = node["character"]["rod_lv"].AsInt;
				float exp = node["character"]["exp"].AsFloat;

				node.Remove("character");

				node["character"]["base"]["rank"].AsInt = rank;
				node["character"]["base"]["lv"].AsInt = lv;
				node["character"]["base"]["rod_lv"].AsInt = rod_lv;
				node["character"]["base"]["exp"].AsFloat = exp;
			}

			if (node["pet"]["lv"] != null) {
				int pet_lv = node["pet"]["lv"].AsInt;
				float pet_exp = node["pet"]["exp"].AsFloat;

				node.Remove("pet");

				node["pet"]["base"]["lv"].AsInt = pet_lv;
				node["pet"]["base"]["exp"].AsFloat = pet_exp;
			}

			if (node["ship"]["position"] != null) {
				float x = node["ship"]["position"]["x"].AsFloat;
				float y = node["ship"]["position"]["y"].AsFloat;
				string place = node["ship"]["place"].Value;

				node.Remove("ship");

				node["ship"]["base"]["position"]["x"].AsFloat = x;
				node["ship"]["base"]["position"]["y"].AsFloat = y;
				node["ship"]["base"]["place"] = place;
			}

			// Copies the fish tree by serializing and parsing it, then places the copy under
			// "base" after the old object is removed.
			if (node["fish"]["boss"]["000"] != null) {
				JSONNode fish = new JSONNode();
				string json = node["fish"].ToString();

				fish = JSONNode.Parse(json);

				node.Remove("fish");

				node["fish"]["base"] = fish;
			}

			if (node["currency_used"]["cur_potion"] != null) {
				node["currency_used"]["cur_potion"].AsInt = 0;
			}
		}

		if (node["version"].AsFloat < 1.301f) {
			// Converts the purchased list of code strings into objects with item_code and
			// rewarded. This runs only when the list is non-empty and its first entry has a
			// non-empty Value.
			if (node["iap"]["purchased"] != null) {
				if (node["mail"] == null) {
					node["mail"] = new JSONArray();
				}

				JSONNode temp = new JSONNode();
				string json = node["iap"]["purchased"].ToString();

				temp = JSONNode.Parse(json);

				if (temp.Count > 0 && !string.IsNullOrEmpty(temp[0].Value)) {
					node.Remove("iap");

					for (int i = 0 ; i < temp.Count ; i++) {
						node["iap"]["purchased"][i]["item_code"] = temp[i].Value;
						node["iap"]["purchased"][i]["rewarded"].AsBool = false;
					}

					// Each listed code mails a fixed cur_diamond amount and is marked rewarded,
					// for example potion_060 mails 250. Any other code stays rewarded false.
					for (int i = 0 ; i < temp.Count ; i++) {
						string item_code = node["iap"]["purchased"][i]["item_code"].Value;
						bool rewared = true;

						if (item_code == "starter_000") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":150},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "starter_001") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":900},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "starter_002") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":1800},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "starter_003") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":3000},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "potion_010") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":50},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "potion_027") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":125},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "potion_060") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":250},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "potion_215") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":750},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "potion_415") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":1250},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else if (item_code == "potion_1000") {
							node["mail"].Add(JSONNode.Parse("{\"reward\":{\"cur\":\"cur_diamond\",\"num\":2500},\"text\":\"인앱결제 상품 변경에 따른 보상\"}"));
						}
						else {
							rewared = false;
						}

						node["iap"]["purchased"][i]["rewarded"].AsBool = rewared;
					}
				}
			}

			// Moves the highest cleared difficulty and clear count into clear_info[0] and keeps
			// highest_cleared_dimension. Once clear_info exists, this does not run again.
			if (node["dimension"] != null && node["dimension"]["clear_info"] == null) {
				int highest_cleared = node["dimension"]["highest_cleared_dimension"].AsInt;
				int clear_count = node["dimension"]["clear_count"].AsInt;

				node["dimension"].Remove("clear_count");
				node["dimension"]["clear_info"][0]["difficulty"].AsInt = highest_cleared;
				node["dimension"]["clear_info"][0]["clear_count"].AsInt = clear_count;
			}
		}

		return node;
	}
}
