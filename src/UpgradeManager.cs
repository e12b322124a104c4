/*
 * Holds an upgrade's cost and buff formulas and its level caps by rank. Both properties read the
 * player's rank when they are accessed. use_base_rank decides whether that is the character's
 * base_rank or its current rank.
 */
using UnityEngine;
using UnityEngine.Events;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class UpgradeManager
{
    public bool limit_max_level;
    [ConditionalHide("limit_max_level", true)] public bool use_base_rank;
    [ConditionalHide("limit_max_level", true)] public LimitLevelByRankInfoHolder max_level_limits;

    public UpgradeCostFormular upgrade_cost_formular;
    public BuffStatFormular buff_stat_formular;

    //Get current maximum level that satisfies current rank
    public int lv_max_now
    {
        get
        {
            // This takes the highest lv among every pair whose rank is at or below the player's
            // rank, so list order does not matter. With pairs (1,10), (3,20), (5,30) and rank 4,
            // the result is 20. It is 0 when no pair qualifies or the list is empty.
            int player_rank = use_base_rank ? (int)player.ins.character.base_rank : (int)player.ins.character.rank;
            int max_lv_matching_rank = 0;

            foreach (RankLvPair rank_lv_pair in max_level_limits.limit_max_level_by_rank)
            {
                if ((int)rank_lv_pair.rank <= player_rank && (int)rank_lv_pair.lv > max_lv_matching_rank)
                {
                    max_lv_matching_rank = (int)rank_lv_pair.lv;
                }
            }
            return max_lv_matching_rank;
        }
    }

    //return next rank limit, -1 if none is left
    public int next_rank_needed
    {
        get
        {
            var limit_by_rank = max_level_limits.limit_max_level_by_rank;
            int object_count = limit_by_rank.Count;
            
            if (object_count > 0)
            {
                // This returns the rank of the first entry in list order that is above the
                // player's rank, not the smallest such rank. It returns -1 for an empty list or
                // when the player has reached every listed rank.
                for (int i = 0; i < object_count; i++)
                {
                    int player_rank = use_base_rank ? (int)player.ins.character.base_rank : (int)player.ins.character.rank;
                    if ((int)limit_by_rank[i].rank > player_rank)
                    {
                        return (int)limit_by_rank[i].rank;
                    }
                }
            }
            return -1;
        }
    }
}
