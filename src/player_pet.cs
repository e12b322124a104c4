/*
 * Keeps the pet's level and exp in two slots: slot 0 while the player is in the base dimension,
 * slot 1 otherwise. Both slots are read from and written to json["pet"] when the Refresher's Load
 * and Save events fire. Add_Exp turns exp into levels up to the player's current over-level cap.
 * The current slot's level feeds dps_mult, so level 10 gives 1 + 0.02 × 10 = 1.2.
 */
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The pet levels on the exp the character earns once its skin stat is usable; kept per solid
/// dimension like the character.
/// </summary>
public class player_pet : UnityEngine.MonoBehaviour
{
    // Each pet level adds this share to the character's damage.
    public const float DPS_PER_LV = 0.02f;

    private ObscuredInt[] lvs = { 1, 1 };
    private ObscuredFloat[] exps = { 0f, 0f };
    private static readonly string[] keys = { "base", "parallel" };
    private int now { get { return player.ins.dimension.is_base_dimension() ? 0 : 1; } }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        for (int i = 0; i < 2; i++)
        {
            JSONNode j = player.ins.json["pet"][keys[i]];
            // A save without "lv" reads as equal to null, so the slot starts at level 1. A missing
            // "exp" parses as 0.
            lvs[i] = j["lv"] != null ? j["lv"].AsInt : 1;
            exps[i] = j["exp"].AsFloat;
        }
    }

    public void Save()
    {
        JSONNode json = new JSONClass();
        for (int i = 0; i < 2; i++)
        {
            JSONNode j = new JSONClass();
            j["lv"].AsInt = lvs[i];
            j["exp"].AsFloat = exps[i];
            json[keys[i]] = j;
        }
        player.ins.json["pet"] = json;
    }

    public void reset_parallel()
    {
        lvs[1] = 1;
        exps[1] = 0f;
    }

    public bool isActivated { get { return player.ins.skin.Get_Stat(data_skin.Type.pet).canUse(); } }
    /// <summary>
    /// Reads and writes whichever slot matches the dimension the player is in at the time of the
    /// call.
    /// </summary>
    public ObscuredInt lv { get { return lvs[now]; } set { lvs[now] = value; } }
    public ObscuredFloat exp { get { return exps[now]; } }
    public float exp_need { get { return data.ins.setting.Get_exp(lv, lv) * player_character.EXP_NEED_CATCH; } }
    public float dps_mult { get { return isActivated ? 1f + DPS_PER_LV * lv : 1f; } }

    public void Add_Exp(float num)
    {
        if (!isActivated) return;
        int i = now, lv_before = lvs[i];
        exps[i] += num;
        // exp_need is read again on each pass because it depends on the level just raised. For
        // example, with 250 exp and a need of 100 at level 1, the slot reaches level 2 with 150
        // left, which is then checked against level 2's need. At the cap, exp keeps piling up
        // without levelling.
        while (lvs[i] < player.ins.status.overLv_max_now() && exps[i] >= exp_need)
        {
            exps[i] -= exp_need;
            lvs[i]++;
        }
        // The upgrade animation plays once per call, however many levels were gained.
        if (lvs[i] > lv_before) anim.ins.pet.Upgrade();
    }
}
