/*
 * Side button for auto-move. On each UI refresh it shows an activated or deactivated look from the
 * mastery_move level and caches whether auto-move is running. A click alerts when that mastery is
 * missing, clears the ship's place while running, or otherwise opens the auto-move window.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;


public class ui_side_autoMove : MonoBehaviour
{
	public GameObject myParticle;
	public GameObject obj_activated;
	public GameObject obj_disactivated;
	public GameObject win_autoMove;
	public Image      img_type;
	public Sprite     sprite_off, sprite_play;

	private bool isPlaying;
    private void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

    private void Refresh_UI()
    {
		var isOn = player.ins.mastery.dic["mastery_move"] > 0;

		obj_activated.SetActive( isOn);
		obj_disactivated.SetActive(!isOn);

		// playing ship?
		isPlaying  = !(game.ins.automove.state_now == game_automove.State.off);

		myParticle.SetActive(isPlaying);

		if(!isPlaying)
			img_type.sprite = sprite_off;
		else
			img_type.sprite = sprite_play;
    }

	public void OnClick()
	{
		// A mastery_move level of zero or below only raises an alert.
		if(player.ins.mastery.dic["mastery_move"] <= 0)
			ui.ins.alert.alert("alert_mastery_move",true);
		else
		if(isPlaying)
		{
			player.ins.ship.UnSet_Place();
		}
		else
		{
			win_autoMove.SetActive(true);
		}
	}
}
