using System.Linq;
using System.Collections.Generic;
using SimpleJSON_Ex;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Highest level each fish was caught at, per solid dimension; 0 means not caught. Saved as
/// json["fish"][base|parallel][type][num] from fish names "fish_type_num".
/// </summary>
public class player_fish : UnityEngine.MonoBehaviour
{
    private Dictionary<data_fish_element, ObscuredInt>[] dics = new Dictionary<data_fish_element, ObscuredInt>[2];
    private static readonly string[] keys = { "base", "parallel" };

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public Dictionary<data_fish_element, ObscuredInt> dic { get { return dics[player.ins.dimension.is_base_dimension() ? 0 : 1]; } }

    public void Load()
    {
        for (int i = 0; i < 2; i++)
        {
            dics[i] = new Dictionary<data_fish_element, ObscuredInt>();
            foreach (data_fish_element fish in data.ins.fish.list)
            {
                string[] key = fish.name.Split('_');
                dics[i][fish] = key.Length == 3 ? player.ins.json["fish"][keys[i]][key[1]][key[2]].AsInt : 0;
            }
        }
    }

    public void Save()
    {
        JSONNode json = new JSONClass();
        for (int i = 0; i < 2; i++)
        {
            foreach (var pair in dics[i])
            {
                string[] key = pair.Key.name.Split('_');
                if (key.Length == 3 && pair.Value > 0) json[keys[i]][key[1]][key[2]].AsInt = pair.Value;
            }
        }
        player.ins.json["fish"] = json;
    }

    /// <summary>
    /// Keeps the higher of the stored and the caught level.
    /// </summary>
    public void Add(data_fish_element fish, int lv)
    {
        if (lv > dic[fish]) dic[fish] = lv;
    }

    // The highest level caught among the ordinary fish (at least 1); infinite fish count stages.
    public ObscuredInt bestRecord
    {
        get { return UnityEngine.Mathf.Max(1, dic.Where(pair => pair.Key.type != data_fish.Type.infinite).Select(pair => (int)pair.Value).DefaultIfEmpty(0).Max()); }
    }
}
