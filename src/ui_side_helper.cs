/*
 * Shows the helper panel when tips are on and a tutorial is pending, and a click shows that
 * tutorial.
 */
using UnityEngine;

public class ui_side_helper : MonoBehaviour
{
	public GameObject panel;

	private void Awake()
	{
        Refresher.UI.AddListener(Refresh_UI);
	}

    private void Refresh_UI()
    {
        // tip must equal exactly 1; any other value hides the panel.
        panel.SetActive(addon.ins.setting.tip == 1 &&
                        game.ins.helper.tutorial_now != null);
    }

    public void Click()
    {
        game.ins.helper.Show_Tutorial();
    }
}
