/*
 * Shows a time label on a panel. The panel eases to a 180° turn around y while a game is playing
 * or time remains, and back to zero otherwise.
 */
using UnityEngine;
using Candlelight.UI;

public class prefab_place_special_001_time : MonoBehaviour 
{
	public HyperText		text_time		;

	private string			value_now		;
	private bool			showTime		;
	private Vector3			rot_back = new Vector3( 0f , 180f , 0f );
	public void Set_timer_text( bool playing , int time )
	{
		showTime = playing || time > 0;	//플레하나 시간나와있으면 보여주기
		string value_t = time.sec_toTime();
		// The text is reassigned only when the formatted time changes.
		if (value_now != value_t)
		{
			value_now = value_t;
			text_time.text = value_now;
		}
	}
	private void Update ()
	{
		Vector3 rot_target = Vector3.zero;
		if (showTime)
			rot_target = rot_back;
		if (transform.localEulerAngles != rot_target)
			transform.localEulerAngles = Vector3.Lerp( transform.localEulerAngles , rot_target , Time.deltaTime * 3f );
	}
}
