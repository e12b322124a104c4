/*
 * Shows the dimension portal spot. While the portal is locked, both buttons are disabled and the
 * door is off. Once it is unlocked, the buttons are enabled and the door animation and difficulty
 * label follow whether the door is active. Refresh_UI reruns on every UI broadcast. A portal click
 * either asks to open the door through a warning prompt or enters the open portal.
 */
using UnityEngine;
using UnityEngine.UI;

public class prefab_place_special_portal : MonoBehaviour
{
    public ui_button button_portal;
    public ui_button button_npc;

    public Animator animator;

    public Text text_difficulty;
    public Text text_max;

    private void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        Refresh_UI();
    }
    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    private void Refresh_UI()
    {
        if (player.ins.dimension.portal_unlocked)
        {
            unblock_button();
            if(!player.ins.dimension.dimension_door_active)
            {
                deactivate_door();
            }
            else
            {
                activate_door();
            }
        }
        else
        {
            block_button();
            deactivate_door();
        }
    }
    private void deactivate_door()
    {
        text_difficulty.gameObject.SetActive(false);
        text_max.gameObject.SetActive(false);
        animator.SetBool("isOn", false);
    }
    private void activate_door()
    {
        text_difficulty.gameObject.SetActive(true); 
        // The extra max label appears only when the current difficulty equals DIFFICULTY_MAX.
        if (player.ins.dimension.current_dimension_difficulty == player_dimension.DIFFICULTY_MAX)
        {
            text_max.gameObject.SetActive(true);
        }
        else
        {
            text_max.gameObject.SetActive(false);
        }
        text_difficulty.text = player.ins.dimension.current_dimension_difficulty.ToString();
        animator.SetBool("isOn", true);
    }
    private void block_button()
    {
        button_portal.interactable = false;
        button_npc.interactable = false;
    }

    private void unblock_button()
    {
        button_portal.interactable = true;
        button_npc.interactable = true;
    }

    public void OnClick_Alex()
    {
        ui.ins.window.Open("win_parallel");
        return;
    }

    /// <summary>
    /// A click on a locked portal does nothing.
    /// </summary>
    public void OnClick_portal()
    {
        if(player.ins.dimension.portal_unlocked)
        {
            if(!player.ins.dimension.dimension_door_active)
            {
                // open_portal is passed as the confirm action of the prompt, not called here.
                ui.ins.warning.Add("warning_dimension_open", "continue", "cancel", player.ins.dimension.open_portal);
                Refresher.UI.Invoke();
            }
            else
            {
                player.ins.dimension.enter_portal();
            }
        }
    }
}
