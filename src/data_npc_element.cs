/*
 * NPC asset whose icons load from Resources folders under its own name. Its dialogue keys are
 * gathered from stringFormat.lang_json by keeping keys that start with the NPC name and an
 * underscore, followed by a numeric rank and at least one more part. The key list is built on
 * first use and cached, and get_dialogues_by_rank filters it by rank.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class data_npc_element : ScriptableObject
{
    /// <summary>
    /// Marked NonSerialized so the cached key list is not saved with the asset.
    /// </summary>
    [System.NonSerialized] private List<string> _dialogue_id_list;
    public Sprite icon_small { get { return Resources.Load(icon_small_load_path, typeof(Sprite)) as Sprite; } }
    public Sprite icon_big { get { return Resources.Load(icon_big_load_path, typeof(Sprite)) as Sprite; } }

    public string icon_small_load_path
    {
        get { return string.Format("{0}{1}", "Icon/npc/small/", name); }
    }
    public string icon_big_load_path
    {
        get { return string.Format("{0}{1}", "Icon/npc/big/", name); }
    }

    public List<string> get_dialogues_by_rank(int maxRank)
    {
        // Dialogue keys have the form "<npc name>_<rank>_<index>...". Keys whose rank is above
        // maxRank are dropped, and the rest are sorted as strings, so "10" comes before "9".
        return dialogue_id_list.Where(dialog => parse_rank(dialog, name) <= maxRank)
            .OrderBy(dialog => dialog)
            .ToList();
    }

    private List<string> dialogue_id_list
    {
        get
        {
            // An empty cache counts as not built, so an NPC with no matching keys rescans every
            // lang_json key on each call.
            if(_dialogue_id_list == null || _dialogue_id_list.Count == 0)
            {
                _dialogue_id_list = new List<string>();

                foreach (var key in stringFormat.lang_json.Keys)
                {
                    if (validity_check(key, name))
                    {
                        _dialogue_id_list.Add(key);
                    }
                }
            }
            return _dialogue_id_list;
        }
    }

    private static bool validity_check(string key, string data_npc_elem_name)
    {
        string[] info_arr = parse_rank_and_index(key, data_npc_elem_name);

        if (info_arr == null)
        {
            return false;
        }

        return true;
    }

    private static string[] parse_rank_and_index(string key, string data_npc_elem_name)
    {
        if (key.StartsWith(data_npc_elem_name + "_"))
        {
            // Replace removes every occurrence of the name plus underscore, not only the leading
            // one.
            string info = key.Replace(data_npc_elem_name + "_", string.Empty);

            // Example: NPC npc_a and key npc_a_3_1 give the parts 3 and 1, so the rank is 3. The
            // key npc_a_x_1 fails the number check and returns null.
            string[] info_arr = info.Split('_');
            // At least a rank part, which must be a number, and an index part are required after
            // the NPC name.
            int rank;
            if (info_arr == null || info_arr.Length < 2 || !int.TryParse(info_arr[0], out rank))
            {
                return null;
            }

            return info_arr;
        }
        return null;
    } 

    private static int parse_rank(string key, string data_npc_elem_name)
    {
        string[] info_arr = parse_rank_and_index(key, data_npc_elem_name);

        if (info_arr == null)
        {
            // Keys in dialogue_id_list have all passed validity_check, so -1 only appears for keys
            // passed in from elsewhere.
            return -1;
        }

        // Parse cannot fail here, because parse_rank_and_index has already checked this part with
        // TryParse.
        return int.Parse(info_arr[0]);
    }
}
