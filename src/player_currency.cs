/*
 * Holds the player's balance for every currency in the game data, keyed by name, rebuilt from the
 * save JSON on each Load. Non-constant currencies get a second entry under the key plus
 * "_parallel", giving them a separate balance outside the base dimension. get_currency picks that
 * entry when the dimension state is neither Base nor Fake_Base, and the named properties and
 * add/use helpers all go through it. Save writes every entry, parallel ones included, under
 * "currency" and "currency_used".
 */
using UnityEngine;
using System.Collections.Generic;

/*
	isUnlocked 여부인지 개별적으로 체크할 필요는 업다.
	어떤 player_currency가 존재한다는 것은 해당 currency가 unlocked 되었다는 뜻이므로 할 필요업다.
*/

public class player_currency : MonoBehaviour {
	/// <summary>
	/// Keyed by currency name or name plus "_parallel"; Load replaces it wholesale.
	/// </summary>
	private Dictionary<string, player_currency_element> dic = new Dictionary<string, player_currency_element>();

	private void Awake() {
		Refresher.Save.AddListener(Save);
		Refresher.Load.AddListener(Load);
	}

	/// <summary>
	/// Checks only the plain key, yet the returned element may be the parallel balance when the
	/// player is outside the base dimension.
	/// </summary>
	public player_currency_element Get_dic(string name) {
		if(dic.ContainsKey(name)) {
			return get_currency(name);
		}

		return null;
	}

	public player_currency_element gold {
		get {
			return get_currency("cur_gold");
		}
	}
	public player_currency_element gem {
		get {
			return get_currency("cur_gem");
		}
	}
	public player_currency_element diamond {
		get {
			return get_currency("cur_diamond");
		}
	}
	public player_currency_element potion {
		get {
			return get_currency("cur_potion");
		}
	}
	public player_currency_element mana {
		get {
			return get_currency("cur_mana");
		}
	}
	public player_currency_element mastery {
		get {
			return get_currency("cur_mastery");
		}
	}
	public player_currency_element amber {
		get {
			return get_currency("cur_amber");
		}
	}
	public player_currency_element dimension {
		get {
			return get_currency("cur_dimension");
		}
	}
	public player_currency_element autosell {
		get {
			return get_currency("cur_autosell");
		}
	}
	public player_currency_element trace {
		get {
			return get_currency("cur_trace");
		}
	}
	public player_currency_element essence {
		get {
			return get_currency("cur_essence");
		}
	}
	public player_currency_element vip {
		get {
			return get_currency("cur_vip");
		}
	}

	/// <summary>
	/// Constant currencies resolve to the plain key; others, e.g. "cur_gold" while in a parallel
	/// dimension, resolve to "cur_gold_parallel".
	/// </summary>
	private player_currency_element get_currency(string key) {
		
		if(!data.ins.currecny.Get_Dic(key).constant) {
			if(player.ins.dimension.dimension_state == player_dimension.Dimension_State.Base || player.ins.dimension.dimension_state == player_dimension.Dimension_State.Fake_Base) {
				return dic[key];
			} else {
				return dic[key + "_parallel"];
			}
		}

		return dic[key];
	}


	public void Load() {
		dic = new Dictionary<string, player_currency_element>();

		// Each parallel entry is added right after its base entry, because the constant flag is
		// read from the base entry just created.
		var currencyKeys = data.ins.currecny.dic.Keys;
		foreach(var key in currencyKeys)
		{
			add_currency_to_dic(key);

			var element = dic[key].element;
			if(!element.constant) {
				add_parallel_currency_to_dic(key);
			}
		}
	}
	
	private void add_currency_to_dic(string key) {
		// A saved balance is read with its used amount; otherwise the data's initial amount is
		// used with zero used.
		if(player.ins.json["currency"][key] != null) {
			dic.Add(key, new player_currency_element(key, player.ins.json["currency"][key].AsDouble, 
							player.ins.json["currency_used"][key].AsDouble ));
		} else {
			dic.Add(key, new player_currency_element(key, data.ins.currecny.dic[key].init, 0));
		}
	}

	private void add_parallel_currency_to_dic(string key) {
		string parallel_key = key + "_parallel";
		if(player.ins.json["currency"][parallel_key] != null) {
			// The parallel entry is constructed with the base key, not parallel_key, while being
			// stored under parallel_key.
			dic.Add(parallel_key, new player_currency_element(key, player.ins.json["currency"][parallel_key].AsDouble, 
								player.ins.json["currency_used"][parallel_key].AsDouble ));
		} else {
			dic.Add(parallel_key, new player_currency_element(key, data.ins.currecny.dic[key].init, 0));
		}
	}

	
	public void Save() {
		foreach(System.Collections.Generic.KeyValuePair<string, player_currency_element> pair in dic) {
			player.ins.json["currency"][pair.Key].AsDouble = pair.Value.num;
			player.ins.json["currency_used"][pair.Key].AsDouble = pair.Value.num_used;
		}
	}

	/// <summary>
	/// Resets only the parallel balances; base balances and constant currencies are left as they
	/// are.
	/// </summary>
	public void reset_parallel_currency() {
		var currencyKeys = data.ins.currecny.dic.Keys;
		foreach(var key in currencyKeys) {
			var element = dic[key].element;
			if(!element.constant) {
				dic[key + "_parallel"].Reset();
			}
		}
	}

	//아이템 획득
	public bool Can_Add(CurNumPair pair) {
		return get_currency(pair.currency.name).Can_Add(pair.num);
	}
	public void Add(CurNumPair pair, Vector3? effect_pos, bool isWorldPos) {
		get_currency(pair.currency.name).Add(pair.num, effect_pos, isWorldPos);
	}
	public void Add_Mail(CurNumPair pair, Vector3? effect_pos, bool isWorldPos, string overflow) {
		get_currency(pair.currency.name).Add_Mail(pair.num, effect_pos, isWorldPos, overflow);
	}

	/// <summary>
	/// Checks each pair on its own, so two pairs of the same currency are not summed against one
	/// limit.
	/// </summary>
	public bool Can_Adds(List<CurNumPair> list) {
		foreach(CurNumPair pair in list) {
			if(!Can_Add(pair)) {
				return false;
			}
		}
		return true;
	}
	public void Adds(List<CurNumPair> pair_list) {
		Adds(pair_list, null, false);
	}
	public void Adds(List<CurNumPair> pair_list, Vector3? effect_pos, bool isWorldPos) {
		foreach(CurNumPair pair in pair_list) {
			get_currency(pair.currency.name).Add(pair.num, effect_pos, isWorldPos);
		}
	}
	public void Adds_Mail(List<CurNumPair> pair_list, Vector3? effect_pos, bool isWorldPos, string overflow) {
		foreach(CurNumPair pair in pair_list) {
			get_currency(pair.currency.name).Add_Mail(pair.num, effect_pos, isWorldPos, overflow);
		}
	}

	//아이템 소모
	public bool Can_Use(CurNumPair pair) {
		return get_currency(pair.currency.name).Can_Use(pair.num);
	}
	public void Use(CurNumPair pair) {
		get_currency(pair.currency.name).Use(pair.num);
	}

	public bool Can_Uses(List<CurNumPair> pair_list) {
		foreach(CurNumPair pair in pair_list) {
			if(!get_currency(pair.currency.name).Can_Use(pair.num)) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Spends in list order; Can_Uses is the separate check, and it tests each pair alone, so
	/// repeated currencies in one list are not summed.
	/// </summary>
	public void Uses(List<CurNumPair> pair_list) {
		foreach(CurNumPair pair in pair_list) {
			Use(pair);
		}
	}
}
