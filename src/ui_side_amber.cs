/*
 * Shows the amber panel on each UI refresh unless the rule below hides it.
 */
using UnityEngine;

public class ui_side_amber : MonoBehaviour
{
	public GameObject Panel;

	private void Awake()
	{
		Refresher.UI.AddListener(Refresh_UI);
	}

	private void Refresh_UI()
	{
		var amber = player.ins.currency.amber;

		// Hidden only when amber is zero and base rank is below amber_need_rank; either condition
		// alone keeps the panel shown.
		var on    = 
			!(  amber.num == 0                              &&
				data.ins.setting.amber_need_rank > player.ins.character.base_rank );

		if (on) Panel.SetActive(true);
		else Panel.SetActive(false);
	}
}
