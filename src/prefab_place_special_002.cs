using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class prefab_place_special_002 : MonoBehaviour 
{
	public Transform	pos_effect	;
	public HyperText	text_time	;
	public HyperText	text_ready	;

	public player_place_element myPlace { get { return player.ins.place.dic["place_special_002"]; } }

	private int			time_left	;
	void OnEnable( )
	{
		// Listens to both UI and per-second refreshes so the countdown ticks and state changes
		// show at once.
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
			// Rate is stored as a fraction, e.g. 0.25 shows as 25%.
			text_ready.text = $"{rate * 100f}<size=30>%</size>";
		}
	}
	public void Help( )
	{
		ui.ins.popup.Add_tutorial( "tutorial_special_002" );
	}
}
