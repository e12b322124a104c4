/*
 * Shows a place's level markers, stats and upgrade price, and runs its upgrade. It plays rain and
 * sound while this place is the current legend place. A normal upgrade waits through a 4-second
 * animation coroutine before the level changes. The stored coroutine doubles as a busy flag that
 * blocks further clicks. At max level, the legend place can instead take a one-time legend upgrade
 * priced in essence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class prefab_place_legend : MonoBehaviour {
	
	public float distance_max;
	public AudioSource audiosource;
	public ParticleSystem particle_rain;

	public data_place_element place;

	public GameObject obj_legend_upgrade;

	public Text text_info;
	public Text text_price;
	public Button button_upgrade;

	public Animator myAnim;

	public GameObject[] obj_lv;

	void OnEnable(){
		Refresher.UI.AddListener (Refresh_UI);
		Refresh_UI ();
		// An upgrade cut off by a disable (its coroutine stops) plays again from its start.
		if (cor != null) {
			cor = IE_Upgrade ();
			StartCoroutine (cor);
		}
	}

	void OnDisable(){
		Refresher.UI.RemoveListener (Refresh_UI);
	}

	void Update(){
		bool is_now_legend = player.ins.place.place_legend == place;
		if (is_now_legend) {
			// Volume falls off linearly with distance from x = 0, capped at 0.6. For example, with
			// distance_max 10 and x at 5, the volume is 0.3.
			audiosource.volume = (distance_max - Mathf.Abs (transform.position.x)) / distance_max * 0.6f;
			if (particle_rain.isStopped)
				particle_rain.Play ();
		} else {
			audiosource.volume = 0f;
			if (particle_rain.isPlaying)
				particle_rain.Stop ();
		}
	}

	void Refresh_UI(){
		player_place_element playerElement = player.ins.place.dic [place.name];

		// LV
		int lv_length = obj_lv.Length;
		for (int i = 0; i < lv_length; i++) {
			// The first lv_now markers are shown and the rest hidden.
			if (i < playerElement.lv_now)
				obj_lv[i].SetActive (true);
			else
				obj_lv[i].SetActive (false);
		}

		// Both early returns hide the button and skip the info and price updates below, leaving
		// them as last drawn.
		if (player.ins.character.base_rank < player.ins.currency.essence.element.rank) {
			button_upgrade.gameObject.SetActive (false);
			return;
		} else {
			if (game.ins.state_now == game.state.found ||
				game.ins.state_now == game.state.fight ||
				game.ins.state_now == game.state.initiate ||
				game.ins.state_now == game.state.fightDone) {
				button_upgrade.gameObject.SetActive (false);
				return;
			}
			button_upgrade.gameObject.SetActive (true);
		}
			
		// LEGEND BUTTON
		obj_legend_upgrade.SetActive (player.ins.place.place_legend_upgrade && player.ins.place.place_legend == place);

		// INFO
		text_info.text = playerElement.Get_Stat_Info ();

		// BUTTON
		if (playerElement.lv < place.upgrade_manager.lv_max_now) {
			button_upgrade.interactable = true;
			CurNumPair pair = playerElement.Upgrade_need;
			text_price.text = string.Format ("{0} ×{1}", pair.currency.quad, pair.num);
		} else {
			// Past the normal max, the button stays live only for a legend upgrade still pending
			// on this legend place.
			if (playerElement.lv >= player_place.LEGEND_UPGRADE_LV && player.ins.place.place_legend == place && !player.ins.place.place_legend_upgrade) {
				button_upgrade.interactable = true;
				text_price.text = string.Format ("{0} ×{1}", player.ins.currency.essence.element.quad, player_place.LEGEND_UPGRADE_PRICE);
			} else {
				button_upgrade.interactable = false;
				text_price.text = "<quad class=\"locked\">";
			}
		}
	}
	public void OnClick(){
		// Clicks are ignored while an upgrade animation is running.
		if (cor != null)
			return;
		player_place_element playerElement = player.ins.place.dic [place.name];
		CurNumPair pair = playerElement.Upgrade_need;
		if (playerElement.lv < place.upgrade_manager.lv_max_now) {
			// Normal upgrades go through a confirmation dialog. Upgrade runs only when the player
			// continues.
			ui.ins.warning.Add ("warning_place_upgrade", "continue", "cancel", ()=>{
				Upgrade ();
			}, pair.toStringFormat(true), pair.currency.toStringFormat(player.ins.currency.Get_dic(pair.currency.name).num,true));
		}else {
			if (playerElement.lv < player_place.LEGEND_UPGRADE_LV) {
				ui.ins.alert.alert ("alert_place_upgrade_fail", true);
				return;
			}
			// The legend upgrade is applied at once, with no dialog or animation.
			if (player.ins.place.place_legend == place && !player.ins.place.place_legend_upgrade) {
				player.ins.place.Upgrade_Legend ();
			}
		}
	}
	void Upgrade(){
		player_place_element playerElement = player.ins.place.dic [place.name];
		CurNumPair pair = playerElement.Upgrade_need;
		// This checks affordability before the wait, but the level is applied only after the
		// animation.
		if (!player.ins.currency.Can_Use (pair)) {
			ui.ins.alert.alert ("alert_no_currency", true);
			return;
		}
		if (cor != null)
			StopCoroutine (cor);
		cor = IE_Upgrade ();
		StartCoroutine (cor);
	}

	System.Collections.IEnumerator IE_Upgrade(){
		player_place_element playerElement = player.ins.place.dic [place.name];
		button_upgrade.interactable = false;
		myAnim.SetTrigger ("upgrade");
		yield return new WaitForSeconds (4.0f);
		// The level changes only after the 4-second wait. Clearing cor afterwards releases the
		// click guard.
		playerElement.Upgrade ();
		button_upgrade.interactable = true;
		Refresher.UI.Invoke ();
		cor = null;
	}

	System.Collections.IEnumerator cor;
}
