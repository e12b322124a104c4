using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One player_place_element per data place (charge timer, random value, upgrade level) and the
/// legend place that a full trace reveals, with its one-off upgrade.
/// </summary>
public class player_place : MonoBehaviour
{
    public const int LEGEND_UPGRADE_LV = 8;
    public const int LEGEND_UPGRADE_PRICE = 250;

    public Dictionary<string, player_place_element> dic { get; private set; }
    public data_place_element place_legend { get; private set; }
    public ObscuredBool place_legend_upgrade { get; private set; }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
        Refresher.Sec.AddListener(Check_Legend);
    }

    public void Load()
    {
        dic = new Dictionary<string, player_place_element>();
        foreach (string name in data.ins.place.dic.Keys)
        {
            JSONNode j = player.ins.json["place"]["dic"][name];
            dic.Add(name, new player_place_element(name, j["time"].AsInt, j["rand"].AsInt, j["lv"].AsInt));
        }
        string legend = player.ins.json["place"]["legend"].Value;
        place_legend = !string.IsNullOrEmpty(legend) && data.ins.place.dic.ContainsKey(legend) ? data.ins.place.dic[legend] : null;
        place_legend_upgrade = player.ins.json["place"]["legend_upgrade"].AsBool;
    }

    public void Save()
    {
        JSONNode json = new JSONClass();
        foreach (var pair in dic)
        {
            JSONNode j = new JSONClass();
            j["time"].AsInt = pair.Value.time_charge_next;
            j["rand"].AsInt = pair.Value.rand;
            j["lv"].AsInt = pair.Value.lv;
            json["dic"][pair.Key] = j;
        }
        json["legend"] = place_legend == null ? string.Empty : place_legend.name;
        json["legend_upgrade"].AsBool = place_legend_upgrade;
        player.ins.json["place"] = json;
    }

    public player_place_element Get_dic(data_place_element place)
    {
        return dic[place.name];
    }

    public player_place_element farm
    {
        get { return dic.Values.First(el => el.place.type == data_place.Type.farm); }
    }

    /// <summary>
    /// A full trace reveals a random legend place and is spent.
    /// </summary>
    private void Check_Legend()
    {
        var trace = player.ins.currency.trace;
        if (place_legend != null || !trace.isFull) return;
        var legends = data.ins.place.dic.Values.Where(p => p.type == data_place.Type.legend).ToList();
        if (legends.Count == 0) return;
        trace.Use(trace.num);
        place_legend = legends[Random.Range(0, legends.Count)];
        place_legend_upgrade = false;
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Catching the legend closes its place until the trace fills again.
    /// </summary>
    public void Clear_Legend()
    {
        place_legend = null;
        place_legend_upgrade = false;
        Refresher.UI.Invoke();
    }

    // The ship is at the legend place, whose level is high enough, and the essence is there.
    public bool legend_canUpgrade
    {
        get
        {
            return place_legend != null && !place_legend_upgrade && player.ins.ship.place_now == place_legend
                && Get_dic(place_legend).lv >= LEGEND_UPGRADE_LV && player.ins.currency.essence.Can_Use(LEGEND_UPGRADE_PRICE);
        }
    }

    /// <summary>
    /// Triples the amber of the current legend place for 250 essence.
    /// </summary>
    public void Upgrade_Legend()
    {
        if (place_legend == null || place_legend_upgrade) return;
        if (Get_dic(place_legend).lv < LEGEND_UPGRADE_LV)
        {
            ui.ins.alert.alert("alert_place_upgrade_fail", true);
            return;
        }
        if (!player.ins.currency.essence.Can_Use(LEGEND_UPGRADE_PRICE))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }
        player.ins.currency.essence.Use(LEGEND_UPGRADE_PRICE);
        place_legend_upgrade = true;
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        player.ins.Save();
        Refresher.UI.Invoke();
    }
}
