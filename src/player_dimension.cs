using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Solid dimension 0 is the base world and 1 the parallel one. The portal door opens a parallel
/// run at a difficulty; each clear is counted per difficulty and raises the highest cleared one.
/// </summary>
public class player_dimension : MonoBehaviour
{
    public enum Dimension_State { Base, Fake_Base, Parallel }
    public const int DIFFICULTY_MAX = 8;

    private ObscuredInt solid;
    private ObscuredInt highest;
    private ObscuredInt difficulty;
    private ObscuredBool door;
    private Dictionary<int, ObscuredInt> clear_info = new Dictionary<int, ObscuredInt>();

    // Loaded by player before Refresher.Load, as other parts read the dimension while loading.
    private void Awake()
    {
        Refresher.Save.AddListener(Save);
    }

    public void Load()
    {
        JSONNode j = player.ins.json["dimension"];
        solid = j["current"].AsInt;
        highest = j["highest_cleared_dimension"].AsInt;
        difficulty = j["difficulty"].AsInt;
        door = j["door_active"].AsBool;
        clear_info = new Dictionary<int, ObscuredInt>();
        for (int i = 0; i < j["clear_info"].Count; i++)
            clear_info[j["clear_info"][i]["difficulty"].AsInt] = j["clear_info"][i]["clear_count"].AsInt;
    }

    public void Save()
    {
        JSONNode j = new JSONClass();
        j["current"].AsInt = solid;
        j["highest_cleared_dimension"].AsInt = highest;
        j["difficulty"].AsInt = difficulty;
        j["door_active"].AsBool = door;
        JSONArray list = new JSONArray();
        foreach (var pair in clear_info)
        {
            JSONNode e = new JSONClass();
            e["difficulty"].AsInt = pair.Key;
            e["clear_count"].AsInt = pair.Value;
            list.Add(e);
        }
        j["clear_info"] = list;
        player.ins.json["dimension"] = j;
    }

    /// <summary>
    /// A legend fight in the parallel world counts as base (Fake_Base): it pays into the base
    /// currencies with the base turret levels.
    /// </summary>
    public Dimension_State dimension_state
    {
        get
        {
            if (solid == 0) return Dimension_State.Base;
            return player.ins.ship.Entered_Fake_Base_Dimension ? Dimension_State.Fake_Base : Dimension_State.Parallel;
        }
    }

    /// <summary>
    /// By default the solid dimension decides; with false a Fake_Base state also counts as base.
    /// </summary>
    public bool is_base_dimension(bool solid_only = true)
    {
        if (solid_only) return solid == 0;
        return dimension_state != Dimension_State.Parallel;
    }

    /// <summary>
    /// Whether the player is in the world a thing of this Dimension_Type belongs to.
    /// </summary>
    public bool is_in_dimension(Dimension_Type type)
    {
        switch (type)
        {
            case Dimension_Type.Both: return true;
            case Dimension_Type.Base: return is_base_dimension();
            case Dimension_Type.Parallel: return !is_base_dimension();
            default: return false;
        }
    }

    public int solid_current_dimension { get { return solid; } }
    public int solid_other_dimension { get { return 1 - solid; } }
    public int highest_cleared_dimension { get { return highest; } }
    public int current_dimension_difficulty { get { return difficulty; } }
    public bool dimension_door_active { get { return door; } }
    // One step above the highest cleared difficulty, from 1 up to DIFFICULTY_MAX.
    public int max_possible_difficulty { get { return Mathf.Clamp(highest + 1, 1, DIFFICULTY_MAX); } }
    public bool portal_unlocked { get { return player.ins.character.base_rank >= data.ins.place.dic["place_special_portal"].rank; } }

    public int get_dimension_cleared_count(int difficulty)
    {
        ObscuredInt count;
        return clear_info.TryGetValue(difficulty, out count) ? (int)count : 0;
    }

    public void switch_dimension()
    {
        solid = 1 - solid;
        Refresher.AfterDimensionChanged.Invoke();
        // Entering the parallel world tells its difficulty.
        if (solid != 0) ui.ins.popup.Add_Parallel(difficulty);
    }

    /// <summary>
    /// Opens the door at the highest possible difficulty and starts a fresh parallel run.
    /// </summary>
    public void open_portal()
    {
        if (door || !portal_unlocked) return;
        door = true;
        difficulty = max_possible_difficulty;
        reset_parallel();
        sound.ins.Play_Sfx("sfx_fx_skill");
        player.ins.Save();
        Refresher.UI.Invoke();
    }

    /// <summary>
    /// Only difficulty 1 closes; a ship still in the parallel world returns to the base.
    /// </summary>
    public void close_portal()
    {
        if (!door || difficulty != 1) return;
        door = false;
        if (solid != 0) switch_dimension();
        player.ins.Save();
        Refresher.UI.Invoke();
    }

    public void lower_difficulty()
    {
        if (!door || difficulty <= 1) return;
        difficulty = Mathf.Clamp(difficulty - 1, 1, max_possible_difficulty);
        player.ins.Save();
        Refresher.UI.Invoke();
    }

    public void enter_portal()
    {
        if (!door) return;
        player.ins.ship.Portal(1);
    }

    /// <summary>
    /// Counts a clear of the current difficulty, shuts the door and brings the ship home.
    /// </summary>
    public void Clear()
    {
        if (!door || solid == 0) return;
        clear_info[difficulty] = get_dimension_cleared_count(difficulty) + 1;
        if (difficulty > highest) highest = difficulty;
        door = false;
        switch_dimension();
        player.ins.Save();
        Refresher.UI.Invoke();
    }

    private void reset_parallel()
    {
        player.ins.currency.reset_parallel_currency();
        player.ins.ship.reset_parallel_ship();
        foreach (player_turret t in player.ins.turret) t.reset_parallel_turret();
        player.ins.character.reset_parallel();
        player.ins.pet.reset_parallel();
    }
}
