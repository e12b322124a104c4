/*
 * Keeps one player's state for a place defined in data.ins.place: its upgrade level, a random
 * value, and the time its charge can next be collected. Charge readiness compares
 * player.ins.time.passed with time_charge_next, and Use_charge moves that time forward by the
 * place's current charge time. Upgrade and Refund change lv by one, spending or returning currency
 * through player.ins.currency. The stat getters pass lv_now, which is capped at the current level
 * maximum, into the place's buff formula.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class player_place_element
{
    public player_place_element(string name, int time_charge_next, int rand, int lv)
    {
        // name must be a key of data.ins.place.dic, since the place is looked up by indexer.
        place = data.ins.place.dic[name];
        this.time_charge_next = time_charge_next;
        this.rand = rand;
        this.lv = lv;
    }

    public data_place_element place { get; private set; }
    public ObscuredInt time_charge_next { get; private set; }
    public ObscuredInt rand { get; private set; }
    public ObscuredInt lv;

    private float refund_rate = .9f;

    //시설 레벨 최대 값
    public int lv_now { get { return Math.Min(lv, place.upgrade_manager.lv_max_now); } }

    /// <summary>
    /// A place that is not chargeable is never ready, however much time has passed.
    /// </summary>
    public bool charge_isReady { get { return place.chargeable_place && player.ins.time.passed >= time_charge_next; } }
    public int charge_time_left
    {
        get
        {
            if (charge_isReady) return 0;
            // Remaining time is rounded up, so with time_charge_next 100 and passed 97.4 this
            // shows 3.
            return Mathf.CeilToInt((float)(time_charge_next - player.ins.time.passed));
        }
    }

    public void Use_charge(bool ignoreChargeIsReady)
    {
        // Passing true restarts the timer even when the charge is not yet ready.
        if (!ignoreChargeIsReady && !charge_isReady) return;
        //채집가능할때 +
        time_charge_next = (int)(player.ins.time.passed + place.charge_time_now());
    }
    public void Use_charge()
    {
        Use_charge(false);
    }
    public void Set_Rand_int(int min, int max)
    {
        // The int overload of UnityEngine.Random.Range excludes max, so rand falls in min to max -
        // 1.
        rand = UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// The cost comes from the stored lv, not from the capped lv_now.
    /// </summary>
    public CurNumPair Upgrade_need { get { return place.upgrade_manager.upgrade_cost_formular.getUpgradeCost(lv); } }
    public void Upgrade()
    {
        // Nothing happens at or above the level cap, and nothing happens if Can_Use fails;
        // currency is spent only when the level actually rises.
        if (place.upgrade_manager.lv_max_now <= lv) return;

        var need = Upgrade_need;
        if (player.ins.currency.Can_Use(need))
        {
            player.ins.currency.Use(need);
            lv++;
        }
    }

    public CurNumPair Refund_need { get { return place.upgrade_manager.upgrade_cost_formular.getRefundCost(lv); } }
    public void Refund()
    {
        // If the currency cannot take the refund, the level is kept and an alert is shown instead.
        if (lv <= 0) return;

        var need = Refund_need;
        if (player.ins.currency.Can_Add(Refund_need))
        {
            player.ins.currency.Add(need, Vector3.zero, true);
            lv--;
        }
        else
        {
            ui.ins.alert.alert("alert_max_amber", true);
        }
    }

    public float Get_Stat_Sum()
    {
        return place.upgrade_manager.buff_stat_formular.Calculate(lv_now);
    }

    public string Get_Stat_Info()
    {
        float stat = 0;
        // A sum formula is shown as value times 100. Otherwise the value is treated as a
        // multiplier, so 1.25 is shown as 25.
        if (place.upgrade_manager.buff_stat_formular.op_type == BuffStatFormular.OperationType.sum)
        {
            stat = Get_Stat_Sum() * 100;
        }
        else
        {
            stat = (Get_Stat_Sum() - 1) * 100;
        }

        // Values under 1000 show up to two decimals; larger values go through bigNum_toString.
        if (stat < 1000) return stringFormat.get_language("info_" + place.name, stat.ToString("0.##"));
        else return stringFormat.get_language("info_" + place.name, stringFormat.bigNum_toString(stat));
    }

    //하드코딩
    public data_craft_element craft
    {
        get
        {
            // Special places return their crafts_for_upgrade, farm places return the player's farm
            // craft, and all others return null.
            if (place is data_place_element_special)
            {
                return (place as data_place_element_special).crafts_for_upgrade;
            }
            if (place.type == data_place.Type.farm) return player.ins.farm.craft;

            return null;
        }
    }

    //하드코딩
    public int craft_lv
    {
        get
        {
            // Only special places with a non-null craft report a level, so a farm gets 0 here even
            // though craft returns its farm craft.
            if (place is data_place_element_special)
            {
                var crafts_for_upgrade = (place as data_place_element_special).crafts_for_upgrade;
                if (crafts_for_upgrade != null)
                {
                    return player.ins.craft.Get_element(crafts_for_upgrade).lv;
                }

                return 0;
            }

            return 0;
        }
    }

    public void Godmod_LvMax()
    {
        // This does nothing unless godmode is active.
        if (!godmod.ins.isGodmod) return;
        lv = place.upgrade_manager.lv_max_now;
    }
}
