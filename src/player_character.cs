using System.Linq;
using UnityEngine;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Rank, level, rod level and exp, kept once per solid dimension like the ship ("base" and
/// "parallel"); rank and lv follow the current dimension, base_rank and base_lv the base one.
/// </summary>
public class player_character : MonoBehaviour
{
    // Catches of a fish at the character's own level needed for one level.
    public const float EXP_NEED_CATCH = 20f;
    // Each rod level adds this share of the base damage.
    public const float ROD_DPS = 0.1f;
    public const float ROD_GOLD = 10f;

    public class stat
    {
        public ObscuredInt rank, lv = 1, rod_lv;
        public ObscuredFloat exp;
    }
    private stat[] stats = { new stat(), new stat() };
    private static readonly string[] keys = { "base", "parallel" };

    private stat now { get { return stats[player.ins.dimension.is_base_dimension() ? 0 : 1]; } }

    // Loaded by player before Refresher.Load, as other parts read the rank while loading.
    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Initiate.AddListener(Add_Rank_Quests);
    }

    // Quests opened by the rank reached; ones already doing or done are skipped.
    private void Add_Rank_Quests()
    {
        player.ins.quest.Add_Quest_List(data.ins.quest.Get_Current_Rank_Quest_List());
    }

    public void Load()
    {
        for (int i = 0; i < 2; i++)
        {
            JSONNode j = player.ins.json["character"][keys[i]];
            stats[i] = new stat();
            stats[i].rank = j["rank"].AsInt;
            if (j["lv"] != null) stats[i].lv = j["lv"].AsInt;
            stats[i].rod_lv = j["rod_lv"].AsInt;
            stats[i].exp = j["exp"].AsFloat;
        }
    }

    public void Save()
    {
        JSONNode json = new JSONClass();
        for (int i = 0; i < 2; i++)
        {
            JSONNode j = new JSONClass();
            j["rank"].AsInt = stats[i].rank;
            j["lv"].AsInt = stats[i].lv;
            j["rod_lv"].AsInt = stats[i].rod_lv;
            j["exp"].AsFloat = stats[i].exp;
            json[keys[i]] = j;
        }
        player.ins.json["character"] = json;
    }

    public void reset_parallel()
    {
        stats[1] = new stat();
    }

    public ObscuredInt base_rank { get { return stats[0].rank; } }
    public ObscuredInt base_lv { get { return stats[0].lv; } }
    public ObscuredInt rank { get { return now.rank; } }
    public ObscuredInt lv { get { return now.lv; } set { now.lv = value; } }
    public ObscuredInt rod_lv { get { return now.rod_lv; } set { now.rod_lv = value; } }
    public ObscuredFloat exp { get { return now.exp; } }
    public float exp_need { get { return data.ins.setting.Get_exp(lv, lv) * EXP_NEED_CATCH; } }

    /// <summary>
    /// Damage per second from the level's base damage, the rod and the rod skins.
    /// </summary>
    public double dps_character
    {
        get { return data.ins.setting.Get_dps_base(lv) * (1 + ROD_DPS * rod_lv) * (1 + player.ins.skin.Get_Stat(data_skin.Type.rod).multSum); }
    }

    // The pet multiplies the character's own damage.
    public double dps_total { get { return dps_character * player.ins.pet.dps_mult; } }

    /// <summary>
    /// Levels up while exp covers the need, up to the current level cap; the pet shares the exp.
    /// </summary>
    public void Add_Exp(float num)
    {
        int lv_before = lv;
        now.exp += num;
        while (lv < player.ins.status.overLv_max_now() && exp >= exp_need)
        {
            now.exp -= exp_need;
            lv++;
        }
        if (lv > lv_before) sound.ins.Play_Sfx("sfx_fx_upgrade");
        player.ins.pet.Add_Exp(num);
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Catching the current boss raises the rank; the top field rank in the parallel world clears
    /// the dimension.
    /// </summary>
    public void Rank_Up()
    {
        now.rank++;
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        Add_Rank_Quests();
        if (!player.ins.dimension.is_base_dimension()
            && rank > data.ins.place.list.Where(p => p.type == data_place.Type.field).Max(p => (int)p.rank))
            player.ins.dimension.Clear();
        player.ins.Save();
        Refresher.UI.Invoke();
    }

    public double rod_gold_need { get { return data.ins.setting.Get_gold(rod_lv) * ROD_GOLD; } }

    public bool rod_canUpgrade
    {
        get { return rod_lv < player.ins.status.overLv_max_now() && player.ins.currency.gold.Can_Use(rod_gold_need); }
    }

    public void Upgrade_Rod()
    {
        if (rod_lv >= player.ins.status.overLv_max_now())
        {
            ui.ins.alert.alert("alert_lvMax", true);
            return;
        }
        if (!player.ins.currency.gold.Can_Use(rod_gold_need))
        {
            ui.ins.alert.alert("alert_no_gold", true);
            return;
        }
        player.ins.currency.gold.Use(rod_gold_need);
        rod_lv++;
        sound.ins.Play_Sfx("sfx_fx_upgrade");
        Refresher.UI.Invoke();
    }
}
