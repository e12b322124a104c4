/*
 * Keeps a timed buff for each skill. Spending mana adds seconds, the seconds drain every frame,
 * and while any remain the skill's multiplier applies. Refresher events drive persistence: Load
 * builds the per-skill state dictionary from the player JSON and Save writes the remaining times
 * back, while Update waits until the player is loaded. Each frame Update_Skill may auto-charge one
 * skill and then drains every timer and boost cooldown, and Update_Mana regenerates mana. Boost
 * speeds up the drain and raises the multiplier, and potions turn into mana on demand or to cover
 * a charge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;


public class player_skill : MonoBehaviour
{
    /// <summary>
    /// Cap on stored charge time, 86,400 seconds (one day). Charging is refused above it, and
    /// auto-charge stops picking a skill that has reached it.
    /// </summary>
    public const double TIME_MAX = 24f * 60f * 60f;
    /// <summary>
    /// Seconds that must pass between Use_Boost toggles, counted down in Update_Skill.
    /// </summary>
    public const float BOOST_COOLTIME = 30f;
    /// <summary>
    /// Per-skill runtime state keyed by the static skill definition; it stays null until Load runs.
    /// </summary>
    public Dictionary<data_skill_element, player_skill_element> dic;
    /// <summary>
    /// Fractional mana that has regenerated but not yet been added; Update_Mana drains it in whole
    /// units.
    /// </summary>
    private float time_mana;

    #region Unity

    /// <summary>
    /// Registers on the shared Refresher events, so saving, loading and resets are triggered from
    /// outside.
    /// </summary>
    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
        Refresher.Initiate.AddListener(Refresh_Initiate);
    }

    private void Update()
    {
        // dic is built only by Load, so nothing may run before the player data is loaded.
        if (!player.isLoaded) return;
        Update_Skill();
        Update_Mana();
    }

    #endregion

    #region Interface

    public void Load()
    {
        // Rebuilt on every load, which drops boost, auto and cooldown state from before.
        dic = new Dictionary<data_skill_element, player_skill_element>();
        foreach (var ele in data.ins.skill.list)
        {
            if(!dic.ContainsKey(ele)) dic.Add(ele, new player_skill_element());
            dic[ele].time_now = player.ins.json["skill"][ele.name_withoutPrefix]["time"].AsDouble;
            // Only the remaining time is saved, so the charged maximum is restored as that same
            // value and rate reads 1 right after loading.
            dic[ele].time_max_charged = player.ins.json["skill"][ele.name_withoutPrefix]["time"].AsDouble;
        }
    }

    public void Save()
    {
        foreach (var ele in data.ins.skill.list)
        {
            // Skills missing from dic are skipped, and their saved value is left as it was.
            if (dic.ContainsKey(ele)) player.ins.json["skill"][ele.name_withoutPrefix]["time"].AsDouble = dic[ele].time_now;
        }
    }

    /// <summary>
    /// Called on Refresher.Initiate. It clears the pending mana fraction and turns boost and
    /// auto-charge off for every skill, but keeps remaining times and cooldowns.
    /// </summary>
    private void Refresh_Initiate()
    {
        time_mana = 0f;
        foreach (var ele in dic)
        {
            ele.Value.boost_enabled = false;
            ele.Value.auto_enabled = false;
        }
    }

    /// <summary>
    /// Auto-charges at most one skill per frame, then ticks every timer down.
    /// </summary>
    void Update_Skill()
    {
        data_skill_element skill = null;
        // With mana full, regeneration would be wasted, so any auto skill still below TIME_MAX is
        // topped up: shortest remaining time first, then cheaper first on ties. Otherwise only an
        // auto skill that has run out and is affordable is recharged, cheapest first. Example:
        // mana is below max, skill A costs 40, skill B costs 30, both have expired and there are
        // 35 mana; only B qualifies.
        if (player.ins.currency.mana.num >= data.ins.currecny.mana.max)
            skill = dic
                .Where(item => item.Value.auto_enabled && item.Value.time_now < TIME_MAX)
                .OrderBy(item => item.Value.time_now)
                .ThenBy(item => Get_mana_need(item.Key))
                .Select(item => item.Key)
                .FirstOrDefault();
        else
            skill = dic
                .Where(item => item.Value.auto_enabled && item.Value.time_now <= 0 && Get_mana_need(item.Key) <= player.ins.currency.mana.num)
                .OrderBy(item => Get_mana_need(item.Key))
                .Select(item => item.Key)
                .FirstOrDefault();
        // Charge_skill can still refuse, or spend potions if mana falls short.
        if (skill != null) Charge_skill(skill);

        var isInvoke = false;
        foreach(var item in dic)
        {
            var ele = item.Value;

            if (ele.time_now > 0)
            {
                // Boost halves the buff's real duration: a 60 s charge lasts 30 s while boosted.
                ele.time_now -= Time.deltaTime * (ele.boost_enabled ? 2 : 1);
                if(ele.time_now <= 0)
                {
                    // Clamped to zero so the overshoot does not go negative; with time_max_charged
                    // zeroed too, rate reads 0 until the next charge.
                    ele.time_now = 0f;
                    ele.time_max_charged = 0f;
                    // The UI is refreshed once after the loop if any skill expired this frame, not
                    // once per skill.
                    isInvoke = true;
                }
            }
            if (ele.boost_cooltime > 0) ele.boost_cooltime -= Time.deltaTime;
        }
        if (isInvoke) Refresher.UI.Invoke();
    }

    void Update_Mana()
    {
        // Regen accumulates fractional units; at a regen of 0.5 one mana is added about every 2 s.
        // The remainder over 1 is carried to the next unit.
        time_mana += Time.deltaTime * player.ins.status.mana_regen;
        // Adds at most one mana per frame even if regen outpaces the frame rate; the surplus stays
        // in time_mana.
        if (time_mana > 1f)
        {
            player.ins.currency.mana.Add();
            time_mana -= 1f;
            Refresher.UI.Invoke();
        }
    }

    /// <summary>
    /// Returns 1 while the skill's timer is empty, so callers can always multiply by the result.
    /// </summary>
    public float Get_mult_now(data_skill_element skill)
    {
        if (dic[skill].isOn)
        {
            if (dic[skill].boost_enabled) return Get_mult_withBoost(skill);
            else return Get_mult_base(skill);
        }
        return 1f;
    }

    public float Get_mult_base(data_skill_element skill)
    {
        // Example: mult 2 and a relic_005 stat of 0.1 give 2.2.
        return skill.mult * (1f + player.ins.relic.Get_stat_now("relic_005"));
    }

    public float Get_mult_withBoost(data_skill_element skill)
    {
        // The boost factor grows with each mastery_skill_boost level above 1. Example: base 2.2,
        // boost_mult_base 0.5, boost_mult 0.1 and level 3 give 2.2 * (1 + 0.5 + 0.1 * 2) = 3.74.
        return Get_mult_base(skill) * (1f + skill.boost_mult_base + skill.boost_mult * ((int)player.ins.mastery.dic["mastery_skill_boost"] - 1));
    }

    public void Charge_skill(data_skill_element skill)
    {
        // Only a timer already past TIME_MAX is refused, so one charge may push it above the cap.
        if (dic[skill].time_now > TIME_MAX)
        {
            ui.ins.alert.alert("alert_skill_max");
            return;
        }
        var need = Get_mana_need(skill);
        if (!player.ins.currency.mana.Can_Use(need))
        {
            var diff = need - player.ins.currency.mana.num;
            // Number of potions needed to cover the shortfall, rounded up. Example: need 50, mana
            // 20 and 15 mana per potion give a diff of 30 and 2 potions. If they are not all
            // available, none are used and the charge fails.
            var useCount = Math.Ceiling(diff / data.ins.setting.skill_potion_mana);
            if (player.ins.currency.potion.Can_Use(useCount))
            {
                player.ins.currency.mana.Add(data.ins.setting.skill_potion_mana * useCount);
                player.ins.currency.potion.Use(useCount);
                sound.ins.Play_Sfx("sfx_drink");
            }
            else
            {
                ui.ins.alert.alert("alert_no_potion");
                return;
            }
        }

        // Mana is spent only after the potion top-up, so Use sees the added amount.
        player.ins.currency.mana.Use(need);
        // Time adds to what remains, and time_max_charged resets to the new total so rate starts
        // again at 1.
        dic[skill].time_now += Get_time_add(skill);
        dic[skill].time_max_charged = dic[skill].time_now;
        anim.ins.skill.particle_skill.Play();
        sound.ins.Play_Sfx("sfx_fx_skill");
        // Each successful charge counts one step toward quests keyed by the skill name.
        player.ins.quest.Add_Task(skill.name, 1);
        Refresher.UI.Invoke();
    }

    public float Get_time_add(data_skill_element skill)
    {
        // The skin stat for the skill type lengthens each charge. Example: time 60 and a multSum
        // of 0.2 give 72 s.
        return skill.time * (1f + player.ins.skin.Get_Stat(data_skin.Type.skill).multSum);
    }

    public int Get_mana_need(data_skill_element skill)
    {
        // Each level of the skill's own mastery cuts one mana from the cost.
        return skill.need_mana - player.ins.mastery.dic[skill.mastery.name];
    }

    public bool Get_Boost_enabled(data_skill_element skill)
    {
        // Depends only on the mastery_skill_boost level.
        if ((int)player.ins.mastery.dic["mastery_skill_boost"] <= 0) return false;
        return true;
    }

    public void Use_Boost(data_skill_element skill)
    {
        if (!Get_Boost_enabled(skill)) return;
        if(dic[skill].boost_cooltime > 0)
        {
            ui.ins.alert.alert("alert_skill_boost_notyet");
            return;
        }
        // Toggling on and toggling off both start the cooldown, so a boost can't be switched back
        // within 30 s.
        dic[skill].boost_enabled = !dic[skill].boost_enabled;
        dic[skill].boost_cooltime = BOOST_COOLTIME;
    }

    public bool canAuto
    {
        get => (int)player.ins.mastery.dic["mastery_skill_auto"] > 0;
    }

    public void Use_Potion()
    {
        // Refuses while mana is full, so a potion is not spent for nothing.
        if (player.ins.currency.potion.Can_Use())
        {
            if (!player.ins.currency.mana.isFull)
            {
                player.ins.currency.potion.Use();
                player.ins.currency.mana.Add(data.ins.setting.skill_potion_mana);
                sound.ins.Play_Sfx("sfx_drink");
                Refresher.UI.Invoke();
            }
            else ui.ins.alert.alert("alert_max_mana");
        }
        else ui.ins.alert.alert("alert_no_potion");
    }

    #endregion
}

/// <summary>
/// Mutable timer state for one skill; most of its values are obscured types.
/// </summary>
public class player_skill_element
{
    public ObscuredDouble time_now;
    public double time_max_charged;

    public ObscuredBool boost_enabled;
    public ObscuredDouble boost_cooltime;
    public bool auto_enabled;

    public float rate
    {
        // Fraction of the last charge still left, or 0 when nothing is charged. Example: 30 s left
        // of a 120 s charge gives 0.25.
        get => time_max_charged > 0 ? (float)(time_now / time_max_charged) : 0f;
    }

    public bool isOn
    {
        get => time_now > 0;
    }
}
