/*
 * On enable and on each UI refresh, shows exactly one object from the list: the one whose entry is
 * last among those whose condition currently holds. Every other listed object is hidden.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using System.Linq;

public class prefab_place_conditionchecker : MonoBehaviour {

	[Serializable]
	public class PlaceActivateCondition{
		public GameObject obj;
		public DimensionalConditionChecker condition_checker;

		public bool check_condition(){
			return condition_checker.check_condition ();
		}
	}

	public List<PlaceActivateCondition> conditions_list;

	void OnEnable(){
		Refresher.UI.AddListener (Refresh_UI);
		Refresh_UI ();
	}
	void OnDisable(){
		Refresher.UI.RemoveListener (Refresh_UI);
	}

	void Refresh_UI(){
		if (conditions_list.Count == 0)
			return;
		
		GameObject[] objs_array = conditions_list.Where (l => l.check_condition ()).OrderByDescending(l=>conditions_list.IndexOf(l)).Select(l=>l.obj).ToArray();
		// Descending list index puts the latest passing entry first. First needs at least one
		// condition to pass; with none, it throws and nothing is toggled.
		GameObject final_obj = conditions_list.Where (l => l.check_condition ()).OrderByDescending (l => conditions_list.IndexOf (l)).Select (l => l.obj).First ();
		foreach (var l in conditions_list) {
			l.obj.SetActive (l.obj == final_obj);
		}
	}
}
