/*
 * Shows the auto-balloon widget only while the balloon relic has a level above zero. Each frame it
 * fills the widget's image from the auto cooldown.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ui_side_autoBalloon : MonoBehaviour
{
	public GameObject panel;
	public Image img_fill;
	public data_relic_element relic_balloon;
	public Animator anim;

	private void Awake()
	{
		Refresher.UI.AddListener(Refresh);
	}

	private void Update()
	{
		if(!player.isLoaded) return;

		img_fill.fillAmount = game.ins.balloon.cooltime_auto;
	}

	private void Refresh()
	{
		panel.SetActive(player.ins.relic.Get_element(relic_balloon).lv > 0);
		// Calls Update directly so the fill is current right after a refresh.
		Update();
	}

	/// <summary>
	/// Public hook that fires the animator's play trigger.
	/// </summary>
	public void On_Activated()
	{
		anim.SetTrigger("play");
	}

}
