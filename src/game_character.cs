/*
 * Tracks a rampage level that stacks up to a cap and expires entirely after RAMPAGE_TIME seconds
 * without a new stack. It also holds an autofight switch that only turns on once mastery_auto
 * reaches level 6. Rampage values use obscured types and are reset on each initiate event.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
public class game_character : MonoBehaviour
{
    public const float RAMPAGE_TIME = 180f;
    public bool autofight;

    void Awake()
    {
        Refresher.Initiate.AddListener(Refresher_Init);
    }

    void Refresher_Init()
    {
        rampage_lv = 0;
        rampage_time = 0;
    }

    public void Add_rampage()
    {
        // Stacks are ignored until the base rank reaches the configured requirement.
        if (player.ins.character.base_rank < data.ins.setting.rampage_need_rank) return;

        rampage_lv++;
        int maxLv = player.ins.status.rampage_maxLv;
        if (rampage_lv > maxLv) rampage_lv = maxLv;
        // Every stack restarts the full timer, so stacking at least every 180 s keeps the level
        // alive.
        rampage_time = RAMPAGE_TIME;
    }

    public ObscuredInt rampage_lv { get; private set; }
    public ObscuredFloat rampage_time { get; private set; }

    void Update()
    {
        if (!player.isLoaded) return;

        if (rampage_lv > 0)
        {
            rampage_time -= Time.deltaTime;
            if (rampage_time <= 0)
            {
                // Expiry clears all stacks at once rather than one at a time.
                rampage_lv = 0;
                rampage_time = 0;
            }
        }
    }

    
    public bool autofight_enabled
    {
        get
        {
            return player.ins.mastery.dic["mastery_auto"] >= 6;
        }
    }

    public void Set_autofight(bool on)
    {
        // No UI refresh fires when the value is unchanged or autofight is still locked.
        if (autofight == on) return;
        if (!autofight_enabled) return;

        autofight = on;
        Refresher.UI.Invoke();
    }
}
