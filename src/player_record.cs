/*
 * Holds a counter and a reward rank for each record defined in data.ins.record, keyed by record
 * code. Load creates an entry for every defined code, restoring num and rank from player.ins.json
 * where present, and Save writes them back as a fresh object. Add_num first passes the amount to
 * player.ins.quest.Add_Task, then raises the counter, clamped to the record's reward_need_max.
 * Each player_record_element claims tiered rewards by spending the current requirement and
 * advancing its rank.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using System.Collections.Generic;
using UnityEngine;

public class player_record : MonoBehaviour
{
    void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public Dictionary<string, player_record_element> dic { get; protected set; }

    public bool Has_Can_reward
    {
        get
        {
            var keys = dic.Keys;
            foreach (string key in keys)
            {
                if (dic[key].Can_reward) return true;
            }
            return false;
        }
    }

    public void Load()
    {
        // Saved codes missing from data are dropped, and defined codes missing from the save start
        // at zero.
        dic = new Dictionary<string, player_record_element>();
        var keys = data.ins.record.dic.Keys;
        foreach (string key in keys)
        {
            if (player.ins.json["record"][key] != null)
                dic.Add(key, new player_record_element(key, player.ins.json["record"][key]));
            else
                dic.Add(key, new player_record_element(key, null));
        }
    }
    public void Save()
    {
        var json = new JSONClass();

        foreach (var pair in dic)
        {
            json[pair.Key]["num"].AsInt = pair.Value.num;
            json[pair.Key]["rank"].AsInt = pair.Value.rank;
        }

        player.ins.json["record"] = json;
    }

    public void Add_num(string code, int num)
    {
        if (!dic.ContainsKey(code)) return;

        // Quests receive the raw amount even when the record counter is already capped.
        player.ins.quest.Add_Task(code, num);

        // With num 8, a maximum of 10 and an add of 5, num becomes 10.
        dic[code].num = Mathf.Clamp(dic[code].num + num, 0, dic[code].element.reward_need_max);
    }

    public player_record_element Get_Dic(string code)
    {
        if (!dic.ContainsKey(code)) return null;

        return dic[code];
    }

    public int Get_num(string code)
    {
        if (!dic.ContainsKey(code))
        {
            // An unknown code is logged and read as 0.
            MyDebug.print("No record code");
            return 0;
        }

        return dic[code].num;
    }
}

public class player_record_element
{
    public player_record_element(string element_name, JSONNode json)
    {
        if (!data.ins.record.dic.ContainsKey(element_name)) return;

        element = data.ins.record.dic[element_name];

        if (json != null)
        {
            num = json["num"].AsInt;
            rank = json["rank"].AsInt;
        }
    }

    public data_record_element element { get; private set; }

    public ObscuredInt num;
    public ObscuredInt rank { get; private set; }

    public bool isZero
    {
        get
        {
            return num == 0 && rank == 0;
        }
    }

    public float Get_reward_progress
    {
        get
        {
            int need = element.reward_need_now(rank);
            // A negative requirement means there are no more tiers: progress shows full, but no
            // reward can be claimed.
            if (need < 0) return 1;
            return Mathf.Clamp01((float)num / need);
        }
    }

    public bool Can_reward
    {
        get
        {
            int need = element.reward_need_now(rank);
            if (need < 0) return false;
            return num >= need;
        }
    }

    public void Add_reward(Vector3 effect_pos)
    {
        if (!Can_reward) return;
        // Any excess carries over: num 12 with a need of 10 leaves 2. The reward uses the rank
        // before it is incremented.
        num = (int)(num - element.reward_need_now(rank));
        player.ins.currency.Add(element.reward_now(rank), effect_pos, false);
        rank++;
        Refresher.UI.Invoke();
    }
}
