/*
 * Counts how often the player hits four kinds of trouble and picks one tutorial to offer.
 * tutorial_now returns the first counter over its limit, in fixed priority order. Show_Tutorial
 * resets that counter, queues the popup by name and refreshes the UI.
 */
using UnityEngine;

public class game_helper : MonoBehaviour
{
	[HideInInspector] public int stat_charge_low;
	[HideInInspector] public int stat_hard;
	[HideInInspector] public int stat_autoFail;
	[HideInInspector] public int stat_needMove;

	public data_tutorial_element tuto_charge_low;
	public data_tutorial_element tuto_hard;
	public data_tutorial_element tuto_autoFail;
	public data_tutorial_element tuto_needMove;
	/// <summary>
	/// Priority is autoFail (5), hard (3), charge_low (5), then needMove (3). For example, with
	/// stat_hard 4 and stat_charge_low 9, the hard tutorial is chosen.
	/// </summary>
	public data_tutorial_element tutorial_now
	{
		get
		{
			if (stat_autoFail >= 5) return tuto_autoFail;
			if (stat_hard >= 3) return tuto_hard;
			if (stat_charge_low >= 5) return tuto_charge_low;
			if (stat_needMove >= 3) return tuto_needMove;
			return null;
		}
	}
	
	public void Show_Tutorial()
	{
		var _tut_now = tutorial_now;
		// Only the shown tutorial's counter is cleared, so another counter already over its limit
		// is offered on the next call.
		if (_tut_now == tuto_charge_low) stat_charge_low = 0;
		else if (_tut_now == tuto_hard) stat_hard = 0;
		else if (_tut_now == tuto_autoFail) stat_autoFail = 0;
		else if (_tut_now == tuto_needMove) stat_needMove = 0;

		ui.ins.popup.Add_tutorial(_tut_now.name);
		Refresher.UI.Invoke();
	}
}
