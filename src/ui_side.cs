/*
 * Fades the side panel in outside fights and out during them, and it takes input only while shown.
 */
using UnityEngine;

public class ui_side : MonoBehaviour
{
	public CanvasGroup side_group;
	private float target;

	private void Update()
	{
		if(!player.isLoaded) return;

		var on          =  isOn;
		target          = (on) ? 1 : 0;
		if(side_group.alpha != target)
			side_group.alpha = Mathf.Lerp(side_group.alpha,target,Time.deltaTime*5);

		side_group.blocksRaycasts = on;
	}

	public bool isOn { get
	{
		return game.ins.state_now != game.state.fight && game.ins.state_now != game.state.fightDone;
	}}
}
