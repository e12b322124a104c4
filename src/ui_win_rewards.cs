using UnityEngine;

/// <summary>
/// Turns the "new" badges for quest groups and for records on or off on each UI refresh.
/// </summary>
public class ui_win_rewards : ui_win_base {

    public GameObject icon_questgroup_new;
    public GameObject icon_records_new;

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
        // The badge is shown while a quest group is completed, and the record badge while a record
        // reward can be claimed.
        icon_questgroup_new.gameObject.SetActive(player.ins.quest_group.Has_completedGroup());
        icon_records_new.gameObject.SetActive(player.ins.record.Has_Can_reward);
    }
}
