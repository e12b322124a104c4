/*
 * Builds a per-rank index of content that unlocks at each player rank: places, turrets, skills,
 * currencies and hand-set entries from the inspector. Awake creates the sorted dictionary and
 * subscribes initiate_datas to Refresher.Initiate, so the index is cleared and rebuilt each time
 * that event fires. Keys iterate in ascending rank, and within one rank the entries appear in the
 * order the init methods run.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_rank_unlock_info_holder : MonoBehaviour
{
    [System.Serializable]
    public class ManualRankUnlockObject
    {
        public int target_rank;

        public Sprite icon;
    }

    [System.NonSerialized]
    public SortedDictionary<int, List<RankUnlockObject>> rank_contents_pair;

    public List<ManualRankUnlockObject> unlockables_manual;

    void Awake()
    {
        rank_contents_pair = new SortedDictionary<int, List<RankUnlockObject>>();
        Refresher.Initiate.AddListener(initiate_datas);
    }

    void initiate_datas()
    {
        MyDebug.Log("RankUnlockInfo Init");

        if (rank_contents_pair != null)
            rank_contents_pair.Clear();

        init_place_datas();
        init_turret_datas();
        init_skill_datas();
        init_currency_datas();
        init_manuals();
    }

    void LogRankContentsData()
    {
        foreach (int rankKey in rank_contents_pair.Keys)
        {
            List<RankUnlockObject> rankContentsObjs = rank_contents_pair[rankKey];
            MyDebug.Log($"Rank Key : {rankKey}");

            foreach (RankUnlockObject unlockObj in rankContentsObjs)
            {
                // When an entry has no object, its turret number is printed instead of an object
                // name.
                MyDebug.Log($"Obj : {unlockObj.type} / {(unlockObj.obj == null ? unlockObj.turret_no.ToString() : unlockObj.obj.name)}");
            }
        }
    }

    void init_place_datas()
    {
        foreach (data_place_element place in data.ins.place.list)
        {
            if (place.type == data_place.Type.field) // 야영지
                continue;

            if (place.type == data_place.Type.legend) // 전설 바나나 장소 해금여부는 수동으로..
                continue;

            // Every place other than the field and legend types is listed under its own rank.
            List<RankUnlockObject> rankContentsObjs = get_or_init_dict_by_rank((int)place.rank);
            rankContentsObjs.Add(new RankUnlockObject(RankUnlockObject.Type.Place, place, place.icon));
        }
    }

    void init_turret_datas()
    {
        for (int i = 0; i < data.ins.setting.turret.Length; i++)
        {
            data_setting_turret turretdata = data.ins.setting.turret[i];
            List<RankUnlockObject> rankContentsObjs = get_or_init_dict_by_rank((int)turretdata.need_rank);
            // Turrets are recorded by their index in the settings array rather than by object.
            rankContentsObjs.Add(new RankUnlockObject(RankUnlockObject.Type.Turret, i, turretdata.icon));
        }
    }

    void init_skill_datas()
    {
        // Skills come from the keys of the player's skill dictionary, not from the data.ins skill
        // table.
        foreach (data_skill_element skilldata in player.ins.skill.dic.Keys)
        {
            int need_rank = (int)skilldata.need_rank;
            List<RankUnlockObject> rankContentsObjs = get_or_init_dict_by_rank(need_rank);
            rankContentsObjs.Add(new RankUnlockObject(RankUnlockObject.Type.Skill, skilldata, skilldata.icon));
        }
    }

    void init_currency_datas()
    {
        foreach (data_currency_element currencyData in data.ins.currecny.dic.Values)
        {
            // Currencies tied to an event, and those with rank 0, are left out of the index.
            if (currencyData.event_need != null)
                continue;

            if (currencyData.rank == 0)
                continue;

            int need_rank = (int)currencyData.rank;
            List<RankUnlockObject> rankContentsObjs = get_or_init_dict_by_rank(need_rank);
            rankContentsObjs.Add(new RankUnlockObject(RankUnlockObject.Type.Currency, currencyData, currencyData.icon));
        }
    }

    void init_manuals()
    {
        foreach (ManualRankUnlockObject obj in unlockables_manual)
        {
            List<RankUnlockObject> rankContentsObjs = get_or_init_dict_by_rank(obj.target_rank);
            // Manual entries carry only an icon and the target rank set in the inspector list.
            rankContentsObjs.Add(new RankUnlockObject(RankUnlockObject.Type.Manual, obj.icon));
        }
    }

    List<RankUnlockObject> get_or_init_dict_by_rank(int rank_key )
    {
        // Creates the list on the first use of a rank, so callers can always append without
        // checking.
        if (!rank_contents_pair.ContainsKey(rank_key))
            rank_contents_pair[rank_key] = new List<RankUnlockObject>();

        return rank_contents_pair[rank_key];
    }
}
