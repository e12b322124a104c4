/*
 * Sonar toggle shown only when sonar is enabled. While sonar is active it is fully opaque with the
 * active image shown, and at half alpha otherwise.
 */
using UnityEngine.UI;
using UnityEngine;

public class ui_side_sonar : MonoBehaviour
{
	public ui_button button;
	public Image     img_active;
	public CanvasGroup canvasGroup;

    private void Awake()
    {
        Refresher.UI.AddListener(Refresh);
    }

    private void Refresh()
    {
		button.gameObject.SetActive(player.ins.status.sonar_enabled);
		if(game.ins.sonar.isActive)
		{
			canvasGroup.alpha       = 1;
			img_active.gameObject.SetActive(true);
		}
		else
		{
			canvasGroup.alpha       = .5f;
			img_active.gameObject.SetActive(false);
		}
    }

	public void OnClick()
	{
		// Flips sonar, then raises the shared refresh so this button redraws at once.
		game.ins.sonar.isActive = !game.ins.sonar.isActive;
		Refresher.UI.Invoke();
	}
}
