/*
 * Plays the centre animation matching the game state, firing an Animator trigger only when the
 * mapped state changes so repeated refreshes do not restart it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_center_gameState : MonoBehaviour
{
    public Animator myAnim;

    /// <summary>
    /// Starts at idle, so an idle game on the first refresh fires no trigger.
    /// </summary>
    private anim_state state_now = anim_state.idle;

    public enum anim_state
    {
        sleep, harbor, idle, wait, found, fight, done
    }

    private void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
    }

    public void Refresh_UI()
    {
        // Game states missing from the switch leave the current animation unchanged.
        switch (game.ins.state_now)
        {
            case game.state.sleep:
                Set_State(anim_state.sleep);
                break;
            case game.state.idle:
                // An idle ship in harbour gets its own harbour animation.
                if (player.ins.ship.isHarbor)
                    Set_State(anim_state.harbor);
                else
                    Set_State(anim_state.idle);
                break;
            case game.state.wait:
                Set_State(anim_state.wait);
                break;
            case game.state.found:
                Set_State(anim_state.found);
                break;
            case game.state.fight:
                Set_State(anim_state.fight);
                break;
            case game.state.done:
                Set_State(anim_state.done);
                break;
        }
    }

    private void Set_State(anim_state state_target)
    {
        if (state_now != state_target)
        {
            // Trigger names are the enum names, so the Animator needs parameters named sleep,
            // harbor, idle and so on; success is set at the same moment for transitions that
            // branch on it.
            myAnim.SetTrigger(state_target.ToString());
            myAnim.SetBool("success", game.ins.success);
            state_now = state_target;
        }
    }
}
