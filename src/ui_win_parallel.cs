using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dimension portal window: shows the best cleared difficulty, an amber bonus, the current
/// difficulty and just one of three buttons, open, close or downgrade. Each click checks the portal
/// state again, then queues a confirmation warning whose callback makes the change.
/// </summary>
public class ui_win_parallel : ui_win_base {

    public Text text_difficulty_now;
    public Text text_difficulty_record;
    public Text text_amberMult;
    public ui_button button_open;
    public ui_button button_close;
    public ui_button button_downgrade;
	
	void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        // The bonus is 100 per cleared difficulty, so a record of 3 shows 300.
        float incr = player.ins.dimension.highest_cleared_dimension * 100;
        text_difficulty_record.text = "win_parallel_difficulty_record".get_language(player.ins.dimension.highest_cleared_dimension);

        text_amberMult.text = "win_parallel_amberMult".get_language(incr);

        // While the portal is closed, the difficulty shown is max_possible_difficulty and only the
        // open button is offered.
        if ( ! player.ins.dimension.dimension_door_active)
        {
            text_difficulty_now.text = player.ins.dimension.max_possible_difficulty.ToString();

            button_open.gameObject.SetActive(true);
            button_close.gameObject.SetActive(false);
            button_downgrade.gameObject.SetActive(false);
        }
        else
        {
            text_difficulty_now.text = player.ins.dimension.current_dimension_difficulty.ToString();
            // Difficulty 1 is the floor, so there the portal can only be closed; above 1 it can
            // only be lowered.
            if (player.ins.dimension.current_dimension_difficulty == 1)
            {
                button_open.gameObject.SetActive(false);
                button_close.gameObject.SetActive(true);
                button_downgrade.gameObject.SetActive(false);
            }
            else
            {
                button_open.gameObject.SetActive(false);
                button_close.gameObject.SetActive(false);
                button_downgrade.gameObject.SetActive(true);
            }
        } 
    }

    public void OnClick_Open()
    {
        // Ignores the click when the portal is already open.
        if (player.ins.dimension.dimension_door_active)
        {
            return;
        }

        ui.ins.warning.Add("warning_dimension_open", "continue", "cancel",
            player.ins.dimension.open_portal
        );

        // This redraw runs as the warning is queued, not when it is confirmed.
        Refresher.UI.Invoke();
    }

    public void OnClick_Close()
    {
        if (!player.ins.dimension.dimension_door_active)
        {
            return;
        }

        // Closing is allowed only at difficulty 1, matching when the close button is shown.
        if (player.ins.dimension.current_dimension_difficulty != 1)
        {
            return;
        }

        ui.ins.warning.Add("warning_dimension_close", "continue", "cancel",
       player.ins.dimension.close_portal
        );

        Refresher.UI.Invoke();
    }

    public void OnClick_Downgrade()
    {
        if (!player.ins.dimension.dimension_door_active)
        {
            return; // 조작
        }

        if (player.ins.dimension.current_dimension_difficulty <= 1)
        {
            return; // 조작
        }

        // The target is one below the current difficulty, kept within 1 and the maximum; at
        // current 4 with a maximum of 3 it becomes 3.
        int target = player.ins.dimension.current_dimension_difficulty - 1;
        target = Mathf.Clamp(
            target,
            1, player.ins.dimension.max_possible_difficulty
        );

        // The target is passed to lower_difficulty once the player confirms.
        ui.ins.warning.Add("warning_dimension_downgrade", "continue", "cancel",
            player.ins.dimension.lower_difficulty, target
        );

        Refresher.UI.Invoke();
    }

}
