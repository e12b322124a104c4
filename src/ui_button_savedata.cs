/*
 * Opens one of two save windows by key, depending on the build's tester flag.
 */
using UnityEngine;

public class ui_button_savedata : MonoBehaviour
{
	public void OnClick()
	{
		if(Main.ins.BuildOptions.TesterMod)
			ui.ins.window.Open("win_ralvarenSave_testerLoad");
		else
			ui.ins.window.Open("win_ralvarenSave");
	}
}
