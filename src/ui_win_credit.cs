/*
 * Shows two social-link buttons and pays a one-time 20-diamond reward the first time each one is
 * clicked. A button is drawn as selected once its reward flag is set, and every click opens the
 * page and then raises the global UI refresh.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ui_win_credit : ui_win_base
{
    public ui_button_selectable button_twitter;
    public ui_button_selectable button_facebook;

    /// <summary>
    /// Listens to the shared UI refresh signal while enabled and draws at once only if player data
    /// is loaded; otherwise the next refresh draws it.
    /// </summary>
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
        button_twitter.selected = (bool)player.ins.setting.reward_twitter;
        button_facebook.selected = (bool)player.ins.setting.reward_facebook;
    }
    public void OnClick_Twitter()
    {
        // The reward is paid only while the flag is unset, and the flag is set right after, so
        // later clicks only open the page.
        if (!player.ins.setting.reward_twitter)
        {
            player.ins.currency.diamond.Add_Mail(20, button_twitter.transform.position, false, "Twitter Reward");
            player.ins.setting.reward_twitter = true;
        }
        addon.ins.url.Open("https://twitter.com/ExampleGameTeam");
        // Raising the refresh redraws this window too, so the button shows as selected after the
        // first reward.
        Refresher.UI.Invoke();
    }
    public void OnClick_Facebook()
    {
        if (!player.ins.setting.reward_facebook)
        {
            player.ins.currency.diamond.Add_Mail(20, button_facebook.transform.position, false, "Facebook Reward");
            player.ins.setting.reward_facebook = true;
        }
        addon.ins.url.Open("https://www.facebook.com/ExampleGameTeam");
        Refresher.UI.Invoke();
    }
}
