/*
 * Manages the player's skin collection: which skins of each type are owned, each skin's upgrade
 * rank, and which one is selected per type. An optional preview can stand in for one type's
 * selection for a while. Load rebuilds these dictionaries from the player JSON and Save writes
 * them back, both triggered through Refresher events, and the other methods expect Load to have
 * run. Buying, upgrading, crafting and adding grow the collection and the ranks, taking currency
 * where a price applies. player_skin_stat turns the ranks of a type into a multiplier that other
 * systems read, such as skill duration.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Events;
using SimpleJSON_Ex;

public class player_skin : MonoBehaviour
{
    #region Unity

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    /// <summary>
    /// While set, selected reports this skin in place of the real choice for its type. Set_Skin and
    /// Save use _selected, so a preview is never stored.
    /// </summary>
    [HideInInspector] public data_skin_element preview = null;

    /// <summary>
    /// Stat entries per skin type, set in the inspector; Get_Stat looks them up by type.
    /// </summary>
    public List<player_skin_stat> stats;
    /// <summary>
    /// Flattened list of all owned skins, rebuilt on each access.
    /// </summary>
    public List<data_skin_element> list => dic.Values.SelectMany(x => x).ToList();
    public Dictionary<data_skin.Type, List<data_skin_element>> dic { get; private set; }
    /// <summary>
    /// Upgrade level per skin, counted from 0. Load raises it to at least rank_min and Upgrade
    /// stops at rank_max.
    /// </summary>
    public Dictionary<data_skin_element, ObscuredInt> rank { get; private set; }
    public Dictionary<data_skin.Type, data_skin_element> _selected { get; private set; }
    public Dictionary<data_skin.Type, data_skin_element> selected
    {
        get
        {
            // Without a preview the live dictionary is returned. With one, a new copy is built, so
            // writes through the result are lost while previewing.
            if (preview == null) return _selected;
            else {
                var list = new Dictionary<data_skin.Type, data_skin_element>();
                foreach(var key in _selected.Keys)
                {
                    if(key == preview.type) list.Add(key, preview);
                    else list.Add(key, _selected[key]);
                }
                return list;
            }
        }
        set
        {
            _selected = value;
        }
    }

    #endregion

    #region Interface

    public void Load()
    {
        // Types come from the static skin data, so each one gets an entry even when the save holds
        // nothing for it.
        var keys = data.ins.skin.dic.Keys;
        dic = new Dictionary<data_skin.Type, List<data_skin_element>>();
        rank = new Dictionary<data_skin_element, ObscuredInt>();
        selected = new Dictionary<data_skin.Type, data_skin_element>();
        foreach (var type in keys)
        {
            if(!dic.ContainsKey(type)) dic.Add(type, new List<data_skin_element>());

            var count = player.ins.json["skin"][type.ToString()].Count;
            if (count > 0)
            {
                for(var i = 0; i < count; i++)
                {
                    // Saved entries hold name_withoutPrefix. Duplicates are skipped so the list
                    // and the rank map stay one-to-one.
                    data_skin_element ele = data.ins.skin.Get_dic(type, player.ins.json["skin"][type.ToString()][i].Value, false);
                    if (!dic[type].Contains(ele))
                    {
                        dic[type].Add(ele);
                        // Ranks are keyed by the full name, unlike the owned list.
                        rank.Add(ele, player.ins.json["skin_rank"][ele.name].AsInt);
                        if (rank[ele] < ele.rank_min) rank[ele] = ele.rank_min;
                    }
                }
            }
            else
            {
                // A type with no saved skins starts owning its default skin at rank_min, as on a
                // new save.
                data_skin_element ele = data.ins.skin.Get_Default(type);
                dic[type].Add(ele);
                rank.Add(ele, ele.rank_min);
            }

            // The saved selection name goes through the same lookup as the owned skins.
            selected.Add(type, data.ins.skin.Get_dic(type, player.ins.json["skin_selected"][type.ToString()].Value, false));
        }
    }

    public void Save()
    {
        // New JSON objects replace the saved sections whole, so skins no longer in dic drop out of
        // the save.
        JSONNode json = new JSONClass();
        JSONNode json_rank = new JSONClass();
        var keys = dic.Keys;
        foreach(var type in keys)
        {
            var count = dic[type].Count;
            for(var i = 0; i < count; i++)
            {
                json[type.ToString()][i] = dic[type][i].name_withoutPrefix;
                json_rank[dic[type][i].name].AsInt = Get_Rank(dic[type][i]);
            }
        }
        player.ins.json["skin"] = json;
        player.ins.json["skin_rank"] = json_rank;

        JSONNode json_selected = new JSONClass();
        // Iterates _selected rather than selected, so an active preview is not saved as the
        // choice.
        foreach (var pair in _selected)
        {
            json_selected[pair.Key.ToString()] = pair.Value.name_withoutPrefix;
        }
        player.ins.json["skin_selected"] = json_selected;
    }

    public int Get_RankSum(data_skin.Type type)
    {
        var sum = 0;
        // Each skin adds rank + 1, so owning a skin counts even at rank 0. Example: ranks 0 and 2
        // sum to 4.
        foreach (var skin in dic[type]) sum += Get_Rank(skin) + 1;
        return sum;
    }

    public int Get_Rank(data_skin_element skin)
    {
        // Unowned skins report 0, the same as an owned skin at rank 0.
        if(rank.ContainsKey(skin)) return rank[skin];
        else return 0;
    }

    public player_skin_stat Get_Stat(data_skin.Type type)
    {
        // Returns null when no stat is configured for the type.
        return stats.Where(stat => stat.type == type).FirstOrDefault();
    }

    /// <summary>
    /// Uses the stored rank. The overload below takes an explicit rank and shows mult * (rank + 1)
    /// * 100, so mult 0.05 at rank 2 reads 15.
    /// </summary>
    public string stats_toString(data_skin_element element) => stats_toString(element, Get_Rank(element));

    /// <summary>
    /// rank는 0부터
    /// </summary>
    public string stats_toString(data_skin_element element, int rank) => stringFormat.get_language($"info_stat_skin_{element.type}", Get_Stat(element.type).mult * (rank + 1) * 100);

    public void Set_Skin(data_skin_element element)
    {
        // Only owned skins can be selected; otherwise nothing happens.
        if (!dic[element.type].Contains(element)) return;
        // Writes the real selection, not the getter's copy made while a preview is active.
        _selected[element.type] = element;

        // Selecting counts one quest step under the skin's name, even if the skin was already
        // selected.
        player.ins.quest.Add_Task(element.name, 1);

        Refresher.Skin.Invoke();
        Refresher.UI.Invoke();
    }

    public void Buy(data_skin_element element, Vector3? effect_pos, bool isWorldPos, bool isEvents)
    {
        if (dic[element.type].Contains(element))
        {
            ui.ins.alert.alert("alert_have_skin");
            return;
        }
        // Event purchases need event pricing; otherwise the call is logged and ignored.
        if(isEvents && element.events == null)
        {
            MyDebug.Log("IS NOT EVENTS SKIN!!");
            return;
        }

        // Event skins are paid in the event's currency at skin_price; others use the skin's
        // regular price.
        CurNumPair pair = new CurNumPair();
        if (isEvents)
        {
            pair.currency = element.events.currency;
            pair.num = element.events.skin_price;
        }
        else pair = element.price;

        player_currency_element cur = player.ins.currency.Get_dic(pair.currency.name);
        if (!cur.Can_Use(pair.num))
        {
            ui.ins.alert.alert("alert_no_currency");
            return;
        }

        // Payment is taken before the skin is added, and an existing rank entry is kept rather
        // than reset.
        cur.Use(pair.num);
        dic[element.type].Add(element);
        if (!rank.ContainsKey(element)) rank.Add(element, element.rank_min);

        if(effect_pos.HasValue) ui.Effect(element, effect_pos.Value, isWorldPos);
        
        // Reported on every purchase with progress 100.
        addon.ins.social.Achievement_progress("ACHIEVEMENT_ID_SKIN", "IOS", 100);

        Refresher.UI.Invoke();
    }

    public void Upgrade(data_skin_element element)
    {
        if (!dic[element.type].Contains(element)) return;
        // An owned skin with no rank entry starts at 0 here, not at rank_min.
        if (!rank.ContainsKey(element)) rank.Add(element, 0);
        if (rank[element] >= element.rank_max) return;

        // The cost depends on the current rank, read before it is raised.
        CurNumPair pair = element.price_upgrade(rank[element]);
        player_currency_element cur = player.ins.currency.Get_dic(pair.currency.name);
        if (!cur.Can_Use(pair.num))
        {
            ui.ins.alert.alert("alert_no_currency");
            return;
        }

        cur.Use(pair.num);
        rank[element]++;
        player.ins.record.Add_num("record_skin_rank", 1);
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Grants the skin if needed and sets its rank directly, with no price, range check or refresh
    /// event.
    /// </summary>
    public void Craft(data_skin_element element, int rank)
    {
        if (!dic[element.type].Contains(element)) dic[element.type].Add(element);
        if (!this.rank.ContainsKey(element)) this.rank.Add(element, element.rank_min);
        this.rank[element] = rank;
    }

    /// <summary>
    /// Adds each skin with the same effect position; Add skips duplicates.
    /// </summary>
    public void Adds(List<data_skin_element> elements, Vector3? effect_pos, bool isWorldPos)
    {
        var count = elements.Count;
        for (var i = 0; i < count; i++)
            Add(elements[i], effect_pos, isWorldPos);
    }

    /// <summary>
    /// Variant with no effect and no UI refresh.
    /// </summary>
    public void Add(data_skin_element element)
    {
        if (dic[element.type].Contains(element)) return;
        dic[element.type].Add(element);
        if (!rank.ContainsKey(element)) rank.Add(element, element.rank_min);
    }

    /// <summary>
    /// Same as the Add above, plus an effect when a position is given; the effect plays only for
    /// newly added skins.
    /// </summary>
    public void Add(data_skin_element element, Vector3? effect_pos, bool isWorldPos)
    {
        if (dic[element.type].Contains(element)) return;
        dic[element.type].Add(element);
        if (!rank.ContainsKey(element)) rank.Add(element, element.rank_min);
        if (effect_pos.HasValue) ui.Effect(element, effect_pos.Value, isWorldPos);
    }

    /// <summary>
    /// Works as a toggle in god mode. A call that finds any skin missing or below rank_max fills
    /// everything to rank_max. A call that finds everything complete resets every type to its
    /// default skin at rank_min.
    /// </summary>
    public void Godmod_AllSkin()
    {
        if (!godmod.ins.isGodmod) return;
        var isComplete = true;
        // 스킨이 존재
        foreach (data_skin_element ele in data.ins.skin.list)
        {
            if (!dic[ele.type].Contains(ele))
            {
                dic[ele.type].Add(ele);
                rank.Add(ele, ele.rank_max);
                // New skins show their effect at the world origin.
                ui.Effect(ele, Vector3.zero, true);
                isComplete = false;
            }
            if (!rank.ContainsKey(ele)) rank.Add(ele, 0);
            if (rank[ele] < ele.rank_max)
            {
                rank[ele] = ele.rank_max;
                isComplete = false;
            }
        }

        // 클리어하면 처음상태로
        if (isComplete)
        {
            var types = data.ins.skin.dic.Keys;
            // Clearing rank drops every skin's level before the defaults are added again.
            rank.Clear();
            foreach (var type in types)
            {
                dic[type].Clear();
                data_skin_element ele = data.ins.skin.Get_Default(type);
                dic[type].Add(ele);
                rank.Add(ele, ele.rank_min);
            }
        }
    }

    #endregion
}

/// <summary>
/// Inspector-configured bonus for one skin type; rank and quest decide whether it can be used.
/// </summary>
[Serializable]
public class player_skin_stat
{
    public data_skin.Type type;
    public ObscuredFloat mult;
    public ObscuredInt rank;
    public data_quest_element quest;

    public player_skin_stat(data_skin.Type type, float mult)
    {
        this.type = type;
        this.mult = mult;
    }

    public bool canUse()
    {
        // Usable once the character's base rank reaches rank and, if a quest is set, that quest is
        // done.
        return rank <= player.ins.character.base_rank && (quest == null || player.ins.quest.done.Contains(quest));
    }

    /// <summary>
    /// Total bonus for the type: rank sum times mult. Example: a rank sum of 4 and mult 0.05 give
    /// 0.2, which Get_time_add turns into 1.2x duration for skills.
    /// </summary>
    public float multSum => player.ins.skin.Get_RankSum(type) * (float)mult;

    /// <summary>
    /// Reads the registered stat for this type through player.ins.skin rather than this instance,
    /// and shows its multSum as a percentage.
    /// </summary>
    public string multSum_toString() => stringFormat.get_language($"info_stat_skin_{type}", player.ins.skin.Get_Stat(type).multSum * 100);
}
