/*
 * Shows a monument's level, stats and next upgrade price, and upgrades it after a confirmation
 * dialog. Each upgrade plays a sound and particles, then fires a UI refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_monument : MonoBehaviour {

	public Text text_lv;
	public Text text_info;
	public Text text_price;
	public Button button_upgrade;

	public data_place_element place;

	public ParticleSystem particle_upgrade;

	void OnEnable(){
		Refresher.UI.AddListener (Refresh);
		Refresh ();
	}
	void OnDisable(){
		Refresher.UI.RemoveListener (Refresh);
	}

	void Refresh(){
		player_place_element playerElement = player.ins.place.dic [place.name];
		text_lv.text = playerElement.lv.ToString ();
		text_info.text = playerElement.Get_Stat_Info ();
		if (playerElement.lv < place.upgrade_manager.lv_max_now) {
			CurNumPair pair = playerElement.Upgrade_need;
			// The price goes through bigNum_toString so that large costs print in short form.
			text_price.text = string.Format ("{0} ×{1}", pair.currency.quad, stringFormat.bigNum_toString((double)pair.num));
		} else {
			text_price.text = stringFormat.get_quad ("locked");
		}
	}
	public void OnClick(){
		player_place_element playerElement = player.ins.place.dic [place.name];
		CurNumPair pair = playerElement.Upgrade_need;
		if (playerElement.lv < place.upgrade_manager.lv_max_now) {
			ui.ins.warning.Add ("warning_place_upgrade", "continue", "cancel", ()=>{
				Upgrade ();
			}, pair.toStringFormat(true), pair.currency.toStringFormat(player.ins.currency.Get_dic(pair.currency.name).num,true));
		}else {
			ui.ins.alert.alert ("alert_place_upgrade_fail", true);
		}
	}
	public void Upgrade(){
		player_place_element playerElement = player.ins.place.dic [place.name];
		CurNumPair pair = playerElement.Upgrade_need;
		// The max level is checked again because Upgrade runs from the dialog callback, after the
		// confirmation.
		if (playerElement.lv >= place.upgrade_manager.lv_max_now) {
			ui.ins.alert.alert ("alert_place_upgrade_fail", true);
			return;
		}
		if (!player.ins.currency.Can_Use (pair)) {
			ui.ins.alert.alert ("alert_no_currency", true);
			return;
		}
		sound.ins.Play_Sfx ("sfx_fx_skill");
		particle_upgrade.Play ();
		playerElement.Upgrade ();
		Refresher.UI.Invoke ();
	}
}
