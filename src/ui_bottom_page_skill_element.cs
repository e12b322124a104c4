/*
 * Shows one skill row in a bottom page. When the character's base rank reaches the skill's
 * required rank, it fills in the icon, name, multiplier text, mana cost and boost/auto toggles;
 * otherwise it shows only the required rank. Refresh_UI reruns on every Refresher.UI event while
 * the row is enabled. The click handlers change skill state through player.ins.skill and then
 * raise that event, so every listening row redraws. LateUpdate updates the boost cooldown fill and
 * the remaining time every frame, independent of the event.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_skill_element : MonoBehaviour
{
    public data_skill_element mySkill;

    public Image img_icon;

    public Text text_name;
    public Text text_info;

    public Text text_mana;
    public Text text_time_left;

    public GameObject panel_active;
    public GameObject panel_disabled;

    public ui_button button_boost;
    public ui_button button_auto;

    public Image img_boost_enabled;
    public Image img_boost_cooltime;
    public Image img_auto_enabled;

    public Text text_needRank;



    void OnEnable () {
        Refresher.UI.AddListener(Refresh_UI);

        // The first draw happens here only if the save is loaded; otherwise the row waits for the
        // next Refresher.UI event.
        if (player.isLoaded) Refresh_UI ();
    }
    void OnDisable () {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI () {

        // Ranks are compared as integer enum values, so a rank equal to need_rank already unlocks
        // the skill.
        bool enabled = (int)player.ins.character.base_rank >= (int)mySkill.need_rank;

        panel_active.SetActive (enabled);
        panel_disabled.SetActive (!enabled);

        if (enabled) {
            img_icon.sprite = mySkill.icon;

            text_name.text = mySkill.name.get_language ();

            var mult = player.ins.skill.Get_mult_base (mySkill);
            // With boost on, the boosted multiplier replaces the base one, and it is shown as a
            // percentage. For example, a multiplier of 1.5 is passed as 150 to the localized
            // "info_" text.
            if (player.ins.skill.dic[mySkill].boost_enabled) mult = player.ins.skill.Get_mult_withBoost (mySkill);
            text_info.text = ("info_" + mySkill.name).get_language (mult * 100);

            text_mana.text = player.ins.skill.Get_mana_need (mySkill).ToString ();

            //canBoost
            button_boost.interactable = player.ins.skill.Get_Boost_enabled (mySkill);
            button_auto.interactable = player.ins.skill.canAuto;
        
            //Bg
            img_boost_enabled.gameObject.SetActive (player.ins.skill.dic[mySkill].boost_enabled);
            img_auto_enabled.gameObject.SetActive (player.ins.skill.dic[mySkill].auto_enabled);
        } else {
            text_needRank.text = string.Format ("<size=11><green>Rank</green></size> {0}", mySkill.need_rank);
        }
    }

    void LateUpdate () {
        // As in OnEnable, the player's skills exist only once the save has loaded.
        if (!player.isLoaded) return;
        //boost_cooltime
        img_boost_cooltime.fillAmount = Mathf.Clamp01 ((float)player.ins.skill.dic[mySkill].boost_cooltime / player_skill.BOOST_COOLTIME);

        //time_left
        if (player.ins.skill.dic[mySkill].isOn) {
            text_time_left.text = ((int)player.ins.skill.dic[mySkill].time_now).sec_toTime (true);
        }else text_time_left.text = string.Empty;
    }

    public void Click_mana () {
        // Only the continue callback charges the skill, whereas Click_mana_fast charges at once
        // without asking.
        ui.ins.warning.Add ("warning_skill_use", "continue", "cancel",()=>{
            player.ins.skill.Charge_skill (mySkill);
        }, player.ins.skill.Get_mana_need (mySkill), mySkill.name.get_language(), ((int)player.ins.skill.Get_time_add (mySkill)).sec_toTime (false));
    }

    public void Click_mana_fast () {
        player.ins.skill.Charge_skill (mySkill);
    }

    //auto
    public void Click_auto () {
        if (!player.ins.skill.canAuto) return;

        player.ins.skill.dic[mySkill].auto_enabled = !player.ins.skill.dic[mySkill].auto_enabled;

        Refresher.UI.Invoke();
    }

    //boost
    public void Click_boost () {
        player.ins.skill.Use_Boost (mySkill);

        Refresher.UI.Invoke();
    }
}
