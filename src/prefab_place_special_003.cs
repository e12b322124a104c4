/*
 * Gives the place_special_003 prefab access to its player place entry and a help button.
 */
using UnityEngine;

public class prefab_place_special_003 : MonoBehaviour 
{
	public Transform	pos_effect;
	
	public player_place_element myPlace { get { return player.ins.place.dic["place_special_003"]; } }

	public void Help( )
	{
		ui.ins.popup.Add_tutorial( "tutorial_special_003" );
	}
}
