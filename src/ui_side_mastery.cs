/*
 * Shows the mastery panel on each UI refresh unless the rule below hides it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ui_side_mastery : MonoBehaviour
{
	public GameObject Panel;

	private void Awake()
	{
		Refresher.UI.AddListener(Refresh_UI);
	}

	private void Refresh_UI()
	{
		var mastery = player.ins.currency.Get_dic("cur_mastery");

		// Hidden only when cur_mastery is zero and base rank is below mastery_need_rank. Any
		// mastery, or a high enough rank, shows it.
		var on    = 
			!( mastery.num == 0                             &&
			   data.ins.setting.mastery_need_rank > player.ins.character.base_rank );

		if (on) Panel.SetActive(true);
		else Panel.SetActive(false);
	}
}
