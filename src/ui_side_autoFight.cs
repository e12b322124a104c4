/*
 * Auto-fight toggle shown only when auto-fight is enabled for the character. It is fully opaque
 * with its indicator on while auto-fight runs, and at half alpha otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class ui_side_autoFight : MonoBehaviour
{
	public ui_button button_cancel;
	public GameObject obj_Enabled;

	public CanvasGroup canvasGroup;
    private void Awake()
    {
        Refresher.UI.AddListener(Refresh);
    }

    private void Refresh()
    {
		button_cancel.gameObject.SetActive(game.ins.character.autofight_enabled);

		// Alpha and the indicator change only while the button is interactable; otherwise they
		// keep their last values.
		if(button_cancel.interactable)
		{
			if(game.ins.character.autofight)
			{
				canvasGroup.alpha      = 1;
				obj_Enabled.SetActive(true);
			}
			else
			{
				canvasGroup.alpha        = .5f;
				obj_Enabled.SetActive(false);
			}
		}

    }

	public void OnClick()
	{
		// Flips the auto-fight setting.
		game.ins.character.Set_autofight(!game.ins.character.autofight);
	}
}
