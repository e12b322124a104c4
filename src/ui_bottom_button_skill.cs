/*
 * Syncs a skill button with the player's mana on each shared UI refresh while enabled: unlock
 * state, mana count rounded down, and an indicator shown at full mana.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_button_skill : MonoBehaviour
{
	public ui_button_selectable button;
	public Text text_skill_mana;
	public Image img_noice;
	void OnEnable()
	{
		Refresher.UI.AddListener(Refresh);
		// If player data isn't loaded yet, the first update waits for the next refresh event.
		if (player.isLoaded) Refresh();
	}
	void OnDisable()
	{
		Refresher.UI.RemoveListener(Refresh);
	}
	void Refresh()
	{
		button.interactable = data.ins.currecny.mana.check_currency_unlocked();
		text_skill_mana.text = System.Math.Floor(player.ins.currency.mana.num).ToString();

		if (player.ins.currency.mana.num >= player.ins.currency.mana.element.max) {
			img_noice.gameObject.SetActive(true);
		} else {
			img_noice.gameObject.SetActive(false);
		}
	}
}
