/*
 * Stores a relic's level and accumulated count, read from and written to JSON under the lv and num
 * keys, each defaulting to 0. Add raises the count and turns it into levels using Get_needNum for
 * the current level, stopping at lv_max. Add_withItem consumes element.needItem from the inventory
 * to add a single point.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;
using UnityEngine;

public class player_relic_element
{
    public player_relic_element(data_relic_element data, JSONNode json)
    {
        element = data;
        lv = 0;
        if (json["lv"] != null) lv = json["lv"].AsInt;

        num = 0;
        if (json["num"] != null) num = json["num"].AsInt;
    }
    

    public data_relic_element element { get; private set; }
    public ObscuredInt lv { get; private set; }
    public ObscuredInt num { get; private set; }

    public JSONNode toJson()
    {
        var json = new JSONClass();

        json["lv"].AsInt = lv;
        json["num"].AsInt = num;

        return json;
    }

    public bool isLvMax { get { return lv >= element.lv_max; } }

    public void Add(int num, Vector3 effect_pos, bool isWorldPos)
    {
        if (isLvMax) return;

        ui.Effect(element, num, effect_pos, isWorldPos);

        this.num += num;
        // If the need is 3 at level 0 and 5 at level 1, a count of 1 plus 7 goes to level 1 with
        // 5, then to level 2 with 0.
        while (this.num >= element.Get_needNum(lv))
        {
            this.num = (int)(this.num - element.Get_needNum(lv));
            lv++;
            sound.ins.Play_Sfx("sfx_fx_upgrade");
            // On reaching the maximum, the level is pinned to lv_max and any leftover count is
            // discarded.
            if (isLvMax)
            {
                lv = element.lv_max;
                this.num = 0;
            }
        }
    }

    public void Add_withItem(Vector3 effect_pos, bool isWorldPos)
    {
        // A maxed relic takes no item, since Add would ignore it.
        if (isLvMax) return;

        if (!player.ins.inven.Can_Consume(element.needItem))
        {
            ui.ins.alert.alert("alert_no_currency", true);
            return;
        }

        player.ins.inven.Consume(element.needItem);
        Add(1, effect_pos, isWorldPos);
    }

    public float Get_stat_now()
    {
        // The stat grows linearly: stat_mult times the level.
        return element.stat_mult * lv;
    }

    public void godmod_set_max_level()
    {
        lv = (int)element.lv_max;
    }

    public void godmod_reset_level()
    {
        lv = 0;
    }
}
