/*
 * Keeps a level for each enhancement in the game data, saved under "enhance" keyed by each
 * element's prefix-less name. Levels are bought and refunded through the upgrade manager's cost
 * formulas, and the buff formula turns the level into a stat value. Lookup works by data element
 * or by full name, which differs from the save key.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

public class player_enhance : MonoBehaviour {
	private void Awake() {
		Refresher.Save.AddListener(Save);
		Refresher.Load.AddListener(Load);
	}
	
	public List<player_enhance_element> list {
		get;
		private set;
	}

	public void Load() {
		list = new List<player_enhance_element>();

		foreach(var element in data.ins.enhance.list) {
			list.Add(new player_enhance_element(element, player.ins.json["enhance"][(element.name_withoutPrefix)] ));
		}
	}

	public void Save() {
		player.ins.json["enhance"] = new SimpleJSON_Ex.JSONClass();
		foreach(player_enhance_element el in list) {
			player.ins.json["enhance"][el.element.name_withoutPrefix] = el.toJson();
		}
	}

	public float Get_stat_now(data_enhance_element element) {
		return Get_element(element).Get_stat_now();
	}

	public float Get_stat_now(string element) {
		return Get_element(element).Get_stat_now();
	}

	public player_enhance_element Get_element(data_enhance_element element) {
		// Returns null when nothing matches, whereas the name overload uses First and throws
		// instead.
		return list.Where(el => el.element == element).FirstOrDefault();
	}

	public player_enhance_element Get_element(string name) {
		return list.Where(el => el.element.name == name).First();
	}
	
	public void Godmod_AllMax() {
		if (!godmod.ins.isGodmod) return;
		foreach (player_enhance_element el in list)
			el.lv = el.element.upgrade_manager.lv_max_now;
	}
}

public class player_enhance_element {
	public ObscuredInt lv;

	public player_enhance_element(data_enhance_element data, JSONNode json) {
		// A missing "lv" key starts the level at zero.
		element = data;
		lv = 0;
		if(json["lv"] != null) {
			lv = json["lv"].AsInt;
		}
	}

	public data_enhance_element element {
		get;
		private set;
	}

	public JSONNode toJson() {
		JSONNode out_node = new JSONClass();
		out_node["lv"].AsInt = lv;

		return out_node;
	}

	public bool isLvMax {
		get {
			return lv >= element.upgrade_manager.lv_max_now;
		}
	}

	public CurNumPair Upgrade_need {
		get {
			return element.upgrade_manager.upgrade_cost_formular.getUpgradeCost(lv);
		}
	}

	public void Upgrade() {
		if(lv >= element.upgrade_manager.lv_max_now) {
			return;
		}

		var cost = Upgrade_need;
		if(!player.ins.currency.Can_Use(cost)) {
			ui.ins.alert.alert("alert_no_currency", true);
			return;	
		}
		player.ins.currency.Use(cost);
		sound.ins.Play_Sfx("sfx_fx_upgrade");
		lv ++;
	}

	public CurNumPair Refund_need {
		get {
			return element.upgrade_manager.upgrade_cost_formular.getRefundCost(lv);
		}
	}

	public void Refund() {
		if(lv <= 0) {
			return;
		}

		// The refund for the current level is checked against the currency limit first; if it
		// won't fit, the level stays and an alert shows.
		var refund = Refund_need;
		if(player.ins.currency.Can_Add(Refund_need)) {
			player.ins.currency.Add(refund, Vector3.zero, true);	
			lv --;
		} else {
			ui.ins.alert.alert("alert_max_amber", true);
		}	
	}

	public float Get_stat_now() {
		return element.upgrade_manager.buff_stat_formular.Calculate(lv);
	}

	public string Get_Stat_Info() {
		float stat = 0;
		// A sum formula's value shows directly as a percent; other formulas show their excess over
		// 1, e.g. 1.15 becomes 15.
		if(element.upgrade_manager.buff_stat_formular.op_type == BuffStatFormular.OperationType.sum) {
			stat = Get_stat_now() * 100;
		} else {
			stat = (Get_stat_now() - 1) * 100; 
		}
		return stringFormat.get_language("info_" + element.name, stat.ToString("0.##"));
	}
}
