/*
 * Drives the place_special_002 alchemy spot. While the place is charging it shows a countdown;
 * when charged it shows the conversion rate. Run opens the alchemy window and hands it Reward to
 * preview the payout and Brew to carry out the exchange. Brew spends the potions, pays the reward,
 * uses the charge, saves, and broadcasts a UI refresh. Refresh listens to both the UI and
 * per-second events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class prefab_place_special_002 : MonoBehaviour 
{
	public Transform	pos_effect	;
	public HyperText	text_time	;
	public HyperText	text_ready	;
	/// One potion's price; the alchemist pays its rate of it.
	public CurNumPair	potion_worth	;

	/// <summary>
	/// The dictionary is queried on every access, with no caching.
	/// </summary>
	public player_place_element myPlace { get { return player.ins.place.dic["place_special_002"]; } }

	private int			time_left	;
	void OnEnable( )
	{
		Refresher.UI.AddListener( Refresh );
		Refresher.Sec.AddListener( Refresh );
		Refresh();
	}
	void OnDisable()
	{
		Refresher.UI.RemoveListener( Refresh );
		Refresher.Sec.RemoveListener( Refresh );
	}
	void Refresh( )
	{
		time_left = myPlace.charge_time_left;
		if (time_left > 0)
		{
			text_time.gameObject.SetActive( true );
			text_ready.gameObject.SetActive( false );
			text_time.text = time_left.sec_toTime();
		}
		else
		{
			text_time.gameObject.SetActive( false );
			text_ready.gameObject.SetActive( true );
			float rate = data.ins.setting.place_special_002_rate;
			// Example: a rate of 0.25 displays as "25" followed by a smaller percent sign.
			text_ready.text = $"{rate * 100f}<size=30>%</size>";
		}
	}
	/// <summary>
	/// Charged, opens the alchemy window: the chosen potions are brewed into the rate's share of
	/// their worth, and the charge is used.
	/// </summary>
	public void Run( )
	{
		if (!myPlace.charge_isReady)
		{
			ui.ins.alert.alert( "alert_no_charge", true );
			return;
		}
		ui.ins.window.GetComponentInChildren<ui_win_alchemy>( true ).Open( Brew, Reward );
	}
	List<CurNumPair> Reward( int num )
	{
		// Example: 4 potions worth 100 each at a rate of 0.25 pay 100.
		return new List<CurNumPair> { new CurNumPair( potion_worth.currency, num * potion_worth.num * data.ins.setting.place_special_002_rate ) };
	}
	void Brew( int num )
	{
		// Brew reuses Reward so the amount paid equals the amount the window previews.
		CurNumPair reward = Reward( num )[0];
		player.ins.currency.potion.Use( num );
		player.ins.currency.Add( reward, pos_effect.position, true );
		ui.ins.alert.alert( "alert_currency_get", false, reward.toStringFormat( true ) );
		myPlace.Use_charge();
		player.ins.Save();
		Refresher.UI.Invoke();
	}
	public void Help( )
	{
		ui.ins.popup.Add_tutorial( "tutorial_special_002" );
	}
}
