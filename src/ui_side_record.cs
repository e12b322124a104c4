/*
 * Shows the new marker whenever the player has a record reward to claim, updated on each UI
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ui_side_record : MonoBehaviour
{
	public GameObject icon_new;

	private void Awake() {
        Refresher.UI.AddListener(Refresh_UI);
    }

	private void Refresh_UI()
	{
		icon_new.SetActive(player.ins.record.Has_Can_reward);
	}
}
