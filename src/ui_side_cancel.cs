/*
 * Enables the cancel button only in the wait or found state, and a click forces the game back to
 * idle.
 */
using UnityEngine.UI;
using UnityEngine;

public class ui_side_cancel : MonoBehaviour
{
	public ui_button button_cancel;

    private void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

	void Start()
	{
		// The initial refresh sets the button state before any refresh event arrives.
		Refresh_UI();	
	}

	private void Refresh_UI()
	{
		button_cancel.interactable =
		     game.ins.state_now == game.state.wait || 
		     game.ins.state_now == game.state.found;
	}

	public void OnClick()
	{
		game.ins.Force_Idle();
	}
}
