/*
 * Fetches the remote notice, picks the testermod, godmod or live branch, and turns each gift newer
 * than the player's last received gift id into mail with localized info text.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using UnityEngine;

public class addon_ralvaren_notice {
	public addon_ralvaren_notice() { }

	public void Connect() =>
		addon.ins.ralvaren.Get_Notice(parse_notice, null);

	public void parse_notice(JSONNode notice_root) {
		var notice = get_platform_notice(notice_root);
		receive_gift(notice);
	}

	JSONNode get_platform_notice(JSONNode notice_root) {
		if (Main.ins.BuildOptions.TesterMod)
			return notice_root["testermod"];
		if (godmod.ins.isGodmod)
			return notice_root["godmod"];
		return notice_root["live"];
	}

	// receive gift
	void receive_gift(JSONNode notice) {
		var gift = notice["gift"];
		int last_gift_id = (int)player.ins.www.last_gift_received;
		foreach (string giftId_str in gift.Keys) {
			// Gift keys must be integer strings, since int.Parse throws otherwise.
			var giftId_int = int.Parse(giftId_str);
			if (giftId_int > last_gift_id) {
				string gift_info = gift[giftId_str]["info"][addon_setting.lang_type_string];

				foreach (string itemPair in gift[giftId_str]["reward"].Keys) {
					// Each reward key names a currency and its value is the amount, giving one
					// mail per reward.
					player.ins.mail.Add(new CurNumPair(data.ins.currecny.Get_Dic(itemPair), gift[giftId_str]["reward"][itemPair].AsInt), gift_info);
				}
				player.ins.www.last_gift_received = giftId_int;
				Refresher.UI.Invoke();
			}
		}
	}

}
