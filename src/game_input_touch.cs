/*
 * Forwards presses on this UI element to the game, and only for pointer ids 0 and 1. isTouching
 * pairs each down with one up, so extra presses in between are dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class game_input_touch : MonoBehaviour, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler {

	bool isTouching;
	public void OnPointerDown(PointerEventData eventData) {
		if (!player.isLoaded) return;
		if (eventData.pointerId >= 2) return;
		// A press that arrives while already touching is ignored, so a second finger can't start
		// another press.
		if (!isTouching)
		{
			isTouching = true;
			//팝업 닫기
			if(ui.ins.tab_bottom.page_opened >= 0)
			{
				// A press that closes the bottom tab does not reach the game, but its release
				// still calls game.ins.PointerUp.
				ui.ins.tab_bottom.Close_All();
			}
			else
			{
				if (cam.ins.mode_now != cam.mode.main)
					cam.ins.Set_Mod(cam.mode.main);
				game.ins.PointerDown();
			}
		}
	}
	public void OnPointerUp(PointerEventData eventData) {
		if (!player.isLoaded) return;
		if (eventData.pointerId >= 2) return;
		if (isTouching)
		{
			isTouching = false;
			if (cam.ins.mode_now != cam.mode.main)
				cam.ins.Set_Mod(cam.mode.main);
			game.ins.PointerUp();
		}
	}
}
