/*
 * Extends a field place with its boss fish. The main boss and the rare fish come from the fish
 * dictionary under names built from the place's short name. An optional rank-keyed list of extra
 * bosses is filtered against the player's rank and finished quests.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class data_place_element_field : data_place_element
{
    #region 필드
    public ObscuredBool boss_once;

    public List<FishRankPair> another_fish_list;
    [System.Serializable]
    public class FishRankPair
    {
        public data_fish_element fish;
        public int rank;
        public bool appear_only_same_rank;
        public data_quest_element need_quest;
    }
    #endregion

    #region property
    public bool multiple_boss
    {
        get { return another_fish_list != null && another_fish_list.Count > 0; }
    }

    public data_fish_element fish_rare
    {
        get
        {
            var str = string.Format("fish_rare_{0}", name_noPrefix);
            // Falls back to the boss fish when no rare fish is registered for this place.
            if (data.ins.fish.dic.ContainsKey(str))
                return data.ins.fish.dic[str];
            return fish_boss;
        }
    }

    public data_fish_element fish_boss
    {
        get
        {
            // Indexes the dictionary directly, so a place without a matching fish_boss_ entry
            // throws KeyNotFoundException.
            return data.ins.fish.dic[string.Format("fish_boss_{0}", name_noPrefix)];
        }
    }

    public data_fish_element another_avaliable_boss
    {
        get
        {
            if(multiple_boss)
            {
                // Sorts the stored list in place by ascending rank, so the reverse loop below
                // checks the highest rank first.
                another_fish_list.Sort((FishRankPair a, FishRankPair b) =>
                {
                    if (a.rank < b.rank) return -1;
                    else if (a.rank == b.rank) return 0;
                    else return 1;
                });

                // The first entry that qualifies wins. For example, with ranks 1, 3 and 5 and
                // player rank 4, rank 5 is skipped and the rank 3 fish is returned, unless it
                // needs an unfinished quest, which moves the check on to rank 1.
                for (int i = another_fish_list.Count - 1; i >= 0; --i)
                {
                    if (another_fish_list[i].need_quest != null && !player.ins.quest.done.Contains(another_fish_list[i].need_quest))
                        continue;

                    if (another_fish_list[i].appear_only_same_rank)
                    {
                        if ((int)player.ins.character.rank == another_fish_list[i].rank)
                            return another_fish_list[i].fish;
                    }
                    else if ((int)player.ins.character.rank >= another_fish_list[i].rank)
                        return another_fish_list[i].fish;
                }
            }

            // Returns null when the list is empty or no entry qualifies.
            return null;
        }
    }
    #endregion
}
