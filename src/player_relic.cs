/*
 * On Load, builds one player_relic_element for each relic in data.ins.relic.list, each from its
 * own saved node under json["relic"], keyed by the relic's name without prefix. Save replaces that
 * whole object, so saved entries for relics no longer in the data are dropped. Lookups go either
 * by the data element or by its full name.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One entry per data relic, saved under json["relic"][name_withoutPrefix] like enhance.
/// </summary>
public class player_relic : MonoBehaviour
{
    public const int RANDOM_PRICE = 300;
    public const int RANDOM_NUM = 10;

    public List<player_relic_element> list { get; private set; }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        list = data.ins.relic.list.Select(element => new player_relic_element(element, player.ins.json["relic"][element.name_withoutPrefix])).ToList();
    }

    public void Save()
    {
        player.ins.json["relic"] = new SimpleJSON_Ex.JSONClass();
        foreach (player_relic_element el in list) player.ins.json["relic"][el.element.name_withoutPrefix] = el.toJson();
    }

    public player_relic_element Get_element(data_relic_element element)
    {
        // Returns null when the element is not in the list.
        return list.FirstOrDefault(el => el.element == element);
    }

    public float Get_stat_now(string name)
    {
        // Unlike Get_element, this uses First, so a name that matches no relic throws
        // InvalidOperationException instead of returning a value.
        return list.First(el => el.element.name == name).Get_stat_now();
    }

    /// <summary>
    /// 300 gems buy 10 points, each going to a random relic that the base rank allows and that
    /// is not maxed.
    /// </summary>
    public void Add_Randoms(Vector3 effect_pos, bool isWorldPos)
    {
        if (!player.ins.currency.gem.Can_Use(RANDOM_PRICE))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }
        player.ins.currency.gem.Use(RANDOM_PRICE);
        for (int i = 0; i < RANDOM_NUM; i++)
        {
            // The eligible list is rebuilt on every draw, because the previous point may have just
            // maxed a relic. Once none qualify, the remaining draws are skipped.
            var open = list.Where(el => !el.isLvMax && player.ins.character.base_rank >= el.element.need_rank).ToList();
            if (open.Count == 0) break;
            open[Random.Range(0, open.Count)].Add(1, effect_pos, isWorldPos);
        }
    }
}
