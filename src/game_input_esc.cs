/*
 * Handles the Escape key each frame by backing out one layer per press. It checks, in order, a
 * payment overlay, the warning box, queued popups, an open window, a non-main camera mode and an
 * open bottom tab. Only when none of these apply does it ask whether to quit.
 */
using UnityEngine;

public class game_input_esc : MonoBehaviour
{
	void Update ()
	{
		if (!player.isLoaded) return;
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape is ignored entirely while a cutscene runs.
			if (cam.ins.mode_now == cam.mode.cutscene) return;
			if (addon_iap_xsolla_ralvaren.ins != null && addon_iap_xsolla_ralvaren.ins.showing)
			{
				addon_iap_xsolla_ralvaren.ins.onBackKeyDown();
				return;
			}
			if(ui.ins.warning.isOpened)
			{
				ui.ins.warning.Close();
			}
			else if(ui.ins.popup.list.Count > 0)
			{
				ui.ins.popup.Next();
			}
			else if(ui.ins.window.isOpening)
			{
				ui.ins.window.Close();
			}
			else if(cam.ins.mode_now != cam.mode.main)
			{
				cam.ins.Set_Mod(cam.mode.main);
			}
			else if(ui.ins.tab_bottom.page_opened >= 0)
			{
				ui.ins.tab_bottom.Close_All();
			}
			else
			{
				// On the last layer, quitting is passed as the warning's callback, so the app only
				// quits through the dialog.
				ui.ins.warning.Add("warning_closeApp",
								   "close",
								   "cancel",
								   delegate { Application.Quit(); });
			}
		}
	}
}
