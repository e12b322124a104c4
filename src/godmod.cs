using UnityEngine;

/// <summary>
/// Tester tools, off unless the player's saved setting (player_setting.Set_Godmod) turns them on.
/// </summary>
public class godmod : MonoBehaviour
{
    public static godmod ins;

    [SerializeField] float speed = 1f;
    [SerializeField] float time = 1f;
    [SerializeField] bool map_charge_time;

    void Awake()
    {
        ins = this;
    }

    public bool isGodmod { get { return player.isLoaded && player.ins.setting.godmod; } }

    // Ship speed and play-clock multipliers; 1 outside god mode.
    public float speed_mult { get { return isGodmod ? speed : 1f; } }
    public float time_mult { get { return isGodmod ? time : 1f; } }
    public bool show_map_charge_time { get { return isGodmod && map_charge_time; } }

    /// <summary>
    /// Completes the quest's task and finishes it at once.
    /// </summary>
    public void Quest_Dond(data_quest_element quest)
    {
        if (!isGodmod) return;
        player.ins.quest.Godmod_TaskDone(quest);
        player.ins.quest.Finish_Quest(quest, ui.ins.popup.transform.position);
    }
}
