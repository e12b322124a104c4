using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the selected building per farm type, the gold-farm and portal timestamps, and the craft in
/// progress. It reads and writes the "farm" node of the player save through the Refresher save and
/// load events.
/// </summary>
public class player_farm : MonoBehaviour
{
    /// <summary>
    /// 플레이어가 선택한 종류별 농장 건물들
    /// </summary>
    public Dictionary<data_farm.Type, data_farm_element> selected = new Dictionary<data_farm.Type, data_farm_element>();

    /// <summary>
    /// 마지막으로 골드를 획득한 시간. 서버 시간이 아님.
    /// </summary>
    public ObscuredDouble time_gold;

    /// <summary>
    /// 마지막으로 포탈을 이용한 시간. 서버 시간이 아님.
    /// </summary>
    public ObscuredDouble time_portal;

    /// <summary>
    /// 제작대에서 제작 중인 농장 건물
    /// </summary>
    public data_craft_element craft;
        
    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        time_gold = 0.0;
        if (player.ins.json["farm"]["time_gold"] != null)
        {
            time_gold = player.ins.json["farm"]["time_gold"].AsDouble;
        }

        time_portal = 0.0;
        if (player.ins.json["farm"]["time_portal"] != null)
        {
            time_portal = player.ins.json["farm"]["time_portal"].AsDouble;
        }

        craft = null;
        if (player.ins.json["farm"]["craft"] != null)
        {
            craft = data.ins.craft.Get_element(player.ins.json["farm"]["craft"].Value, false);
        }

        // Every enum type gets a key, even with no saved choice, so the later selected[type]
        // lookups never throw KeyNotFoundException. A key left from an earlier load is kept until
        // a saved name replaces it.
        foreach (data_farm.Type type in Enum.GetValues(typeof(data_farm.Type)))
        {
            if (!selected.ContainsKey(type))
            {
                selected.Add(type, null);
            }

            if (player.ins.json["farm"]["selected"][type.ToString()].Value != null)
            {
                selected[type] = data.ins.farm.Get_element(player.ins.json["farm"]["selected"][type.ToString()].Value, false);
            }
        }
    }

    public void Save()
    {
        player.ins.json["farm"]["time_gold"].AsDouble = time_gold;
        player.ins.json["farm"]["time_portal"].AsDouble = time_portal;

        // When craft is null, the "craft" node is removed, so a name saved earlier is not loaded
        // again.
        if (craft != null)
        {
            player.ins.json["farm"]["craft"] = craft.name_withoutPrefix;
        }
        else
        {
            player.ins.json["farm"].Remove("craft");
        }

        // The "selected" node is rebuilt on every save, so a type whose choice went back to null
        // is dropped from the save.
        player.ins.json["farm"]["selected"] = new SimpleJSON_Ex.JSONClass();
        foreach (data_farm.Type type in Enum.GetValues(typeof(data_farm.Type)))
        {
            if (selected[type] != null)
            {
                player.ins.json["farm"]["selected"][type.ToString()] = selected[type].name_withoutPrefix;
            }
        }
    }

    /// <summary>
    /// 해당 종류의 농장에 있는 건물들의 제작도 레벨의 총합
    /// </summary>
    public int Get_level_sum(data_farm.Type type)
    {
        List<data_craft_element> craft_elements = data.ins.farm.elements
            .Where((data_farm_element element) =>
            {
                return element.type == type;
            })
            .Select((data_farm_element element) =>
            {
                return element.craft;
            })
            .ToList();

        return player.ins.craft.Get_level_sum(craft_elements);
    }

    /// <summary>
    /// 해당 종류의 농장에 있는 건물들의 제작도 레벨로 적용된 보너스 총합
    /// </summary>
    public float Get_status_sum(data_farm.Type type)
    {
        // The bonus is linear in the summed levels. For example, a level sum of 12 at a per-level
        // status of 0.05 gives 0.6, which the text shows as 60.
        return Get_level_sum(type) * data.ins.farm.status[type];
    }
    public string Get_status_sum_text(data_farm.Type type)
    {
        string total = stringFormat.get_language("total");
        string value = stringFormat.get_language(string.Format("stat_craft_farm_{0}", type), Get_status_sum(type) * 100f);

        return string.Format("{0} : {1}", total, value);
    }

    /// <summary>
    /// 해당 농장 건물의 제작도 레벨
    /// </summary>
    public int Get_level(data_farm_element element)
    {
        return (int)player.ins.craft.Get_element(element.craft).lv;
    }

    /// <summary>
    /// 해당 농장 건물의 제작도 레벨로 적용된 보너스 수치 (강화 제외)
    /// </summary>
    public float Get_status(data_farm_element element)
    {
        return Get_level(element) * data.ins.farm.status[element.type];
    }
    public string Get_status_text(data_farm_element element)
    {
        return stringFormat.get_language(string.Format("stat_craft_farm_{0}", element.type), Get_status(element) * 100f);
    }

    /// <summary>
    /// 골드농장 : 활성화 여부
    /// </summary>
    public bool reward_canGet
    {
        get
        {
            // The comparison is strict, so the reward cannot be taken when exactly reward_time_min
            // has passed.
            return (player.ins.time.passed - time_gold) > data.ins.farm.reward_time_min;
        }
    }

    /// <summary>
    /// 골드농장 : 최대치까지 쌓였는지 여부
    /// </summary>
    public bool reward_isFull
    {
        get
        {
            return player.ins.time.passed >= (time_gold + reward_time_max);
        }
    }

    /// <summary>
    /// 골드농장 : 최대 누적 시간
    /// </summary>
    public double reward_time_max
    {
        get
        {
            // The sub farm bonus stretches the cap. For example, a base of 3600 with a 0.5 bonus
            // allows 5400 seconds to build up.
            return data.ins.farm.reward_time_max_base * (1 + Get_status_sum(data_farm.Type.sub));
        }
    }

    /// <summary>
    /// 골드농장 : 남은 시간
    /// </summary>
    public double reward_time_need
    {
        get
        {
            // This is clamped at zero so the display never counts down past a full farm.
            double result = (time_gold + reward_time_max) - player.ins.time.passed;
            if (result < 0) result = 0.0;

            return result;
        }
    }

    /// <summary>
    /// 골드농장 : 보상 획득
    /// </summary>
    public void Get_reward(Vector3? effect_pos, bool isWorldPos)
    {
        double time_passed = player.ins.time.passed - time_gold;
        double time_max = reward_time_max;
        // The same minimum as reward_canGet is enforced here, so calling this early changes
        // nothing, including time_gold.
        if (time_passed < data.ins.farm.reward_time_min) return;
        // Time beyond the cap is discarded, and resetting time_gold below also discards it for
        // good.
        if (time_passed > time_max) time_passed = time_max;

        //보상량 계산
        double mult_factor = data.ins.farm.reward_mult_base * (1 + Get_status_sum(data_farm.Type.gold)) * player.ins.status.farm_mult * time_passed;
        CurNumPair goldGet = new CurNumPair(player.ins.currency.gold.element, 0.0);
        goldGet.num = data.ins.setting.Get_gold(player.ins.fish.bestRecord) * player.ins.status.gold_mult * mult_factor;

        player.ins.currency.Add(goldGet, effect_pos, isWorldPos);
        // The exp amount is computed but never granted or shown.
        double exp = data.ins.setting.Get_exp(player.ins.fish.bestRecord, (int)player.ins.character.lv) * player.ins.status.exp_mult * mult_factor;
        ui.ins.alert.alert("alert_currency_get", true, goldGet.currency.toStringFormat(goldGet.num, true));

        //보상 획득 시간 갱신
        time_gold = player.ins.time.passed;
    }

    /// <summary>
    /// 농장 건물을 선택
    /// </summary>
    public void Set_selected(data_farm_element element)
    {
        //해금 여부 체크
        if(Get_level(element) <= 0)
        {
            return;
        }

        //기존과 동일한 건물
        if (selected[element.type] == element)
        {
            return;
        }

        selected[element.type] = element;
        sound.ins.Play_Sfx("sfx_wood_neg");

        Refresher.Skin.Invoke();
    }

    /// <summary>
    /// 해당 농장 건물의 프리팹
    /// </summary>
    public GameObject Get_selected_prefab(data_farm.Type type)
    {
        if (selected[type] != null)
        {
            return selected[type].prefab;
        }
        else
        {
            // With no selection, the type's default prefab is used, so callers always get a
            // prefab.
            return data.ins.farm.prefab_default(type);
        }
    }

    /// <summary>
    /// 해당 농장 건물의 이름
    /// </summary>
    public string Get_selected_name(data_farm.Type type)
    {
        if (selected[type] != null)
        {
            return selected[type].name;
        }

        // The name stays null with no selection, unlike the prefab, which has a fallback.
        return null;
    }

    #region portal
    /// <summary>
    /// 포탈 쿨타임 확인용
    /// </summary>
    public bool portal_isReady
    {
        get
        {
            double time_passed = player.ins.time.passed;

            return time_passed >= (time_portal + portal_time_cool);
        }
    }

    /// <summary>
    /// 포탈 남은 쿨타임
    /// </summary>
    public double portal_time_left
    {
        get
        {
            // This goes negative once the cooldown is over, and callers need portal_isReady to
            // tell the two cases apart.
            return time_portal + portal_time_cool - player.ins.time.passed;
        }
    }

    /// <summary>
    /// 포탈 쿨타임
    /// </summary>
    public double portal_time_cool
    {
        get
        {
            return data.ins.farm.portal_time_base;
        }
    }

    /// <summary>
    /// 포탈 이용
    /// </summary>
    public void portal_use()
    {
        // A use during the cooldown is ignored, so the cooldown cannot be restarted early.
        if (!portal_isReady) return;

        time_portal = player.ins.time.passed;
    }
    #endregion
}
