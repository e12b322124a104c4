/*
 * Shows the selected farm prefab for each farm type under a child named after that type, and keeps
 * the gold reward button, fill bar and countdown current. It listens for skin and per-second
 * refresh events. It refreshes right away on enable only once player data is loaded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class prefab_place_farm_000 : MonoBehaviour {

	private Dictionary<data_farm.Type, Transform> _farm_parent;
	private Dictionary<data_farm.Type, Transform> farm_parent
	{
		get
		{
			if (_farm_parent == null)
			{
				_farm_parent = new Dictionary<data_farm.Type, Transform>();
				foreach (data_farm.Type i in Enum.GetValues(typeof(data_farm.Type)))
				{
					// FindChild returns null when no child matches an enum name, and the prefab
					// would then be parented to the root.
					_farm_parent.Add(i, transform.FindChild(i.ToString()));
				}
			}
			return _farm_parent;
		}
	}
	private Dictionary<data_farm.Type, GameObject> farm_prefab = new Dictionary<data_farm.Type, GameObject>();

	void OnEnable(){
		Refresher.Skin.AddListener (Refresh_Skin);
		Refresher.Sec.AddListener (Refresh_Sec);
		if (player.isLoaded) {
			Refresh_Skin ();
			Refresh_Sec ();
		}
	}
	void OnDisable(){
		Refresher.Skin.RemoveListener (Refresh_Skin);
		Refresher.Sec.RemoveListener (Refresh_Sec);
	}

	void Refresh_Skin(){
		foreach (data_farm.Type i in Enum.GetValues(typeof(data_farm.Type))) {
			string _name = player.ins.farm.Get_selected_name (i);
			if (!farm_prefab.ContainsKey (i))
				farm_prefab.Add (i, null);
			// The instance name holds the selected name, so a prefab is rebuilt only when the
			// selection changes. The old instance is destroyed first.
			if (farm_prefab [i] == null || farm_prefab [i].name != _name) {
				if (farm_prefab [i] != null)
					Destroy (farm_prefab [i]);
				
				farm_prefab [i] = Instantiate (player.ins.farm.Get_selected_prefab (i));
				farm_prefab [i].name = _name;
				farm_prefab [i].transform.SetParent (farm_parent[i]);
				farm_prefab [i].transform.localPosition = Vector3.zero;
			}
		}
	}
	void Refresh_Sec(){
		bool can_get = player.ins.farm.reward_canGet;
		button_gold.interactable = can_get;
		double secNow = player.ins.farm.reward_time_need;
		double secMax = player.ins.farm.reward_time_max;
		// For example, 30 seconds still needed of 120 fills a quarter of the bar. At zero the text
		// reads "Max".
		img_gold_fill.fillAmount = (float)(secNow / secMax);
		text_gold_fill_left.text = secNow > 0 ? stringFormat.sec_toTime ((int)secNow,false) : "Max";
	}
	public ui_button button_gold;
	public Image img_gold_fill;
	public Text text_gold_fill_left;
	public Transform pos_gold_effect;
	public void Click_gold(){
		if (!player.ins.farm.reward_canGet)
			return;
		player.ins.farm.Get_reward (pos_gold_effect.position, true);
		Refresher.UI.Invoke ();
	}
}
