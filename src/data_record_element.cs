/*
 * Per-record reward table: each rank within the array has its own need and reward. After that,
 * reward_term repeats for reward_term_rank_max more ranks, or without limit when that value is
 * zero or less.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_record_element : ScriptableObject
{
    [System.Serializable]
    public struct NeedRewardPair
    {
        public ObscuredInt need;
        public CurNumPair reward;
    }

    public NeedRewardPair[] reward;
    public NeedRewardPair reward_term;
    public ObscuredInt reward_term_rank_max;

    public int reward_need_now(int rank)
    {
        if (rank < 0)
            rank = 0;

        if (reward.Length > rank)
            return (int)reward[rank].need;

        // For example, with 3 array entries and a max of 2, ranks 0 to 2 use the array, ranks 3
        // and 4 use reward_term, and rank 5 or more returns -1.
        if (reward_term_rank_max <= 0 || reward_term_rank_max + reward.Length > rank)
            return reward_term.need;

        return -1;
    }

    public int reward_need_max
    {
        get
        {
            return (int)reward_term.need * 2 - 1;
        }
    }

    public CurNumPair reward_now(int rank)
    {
        if (rank < 0)
            rank = 0;

        if (reward.Length > rank)
            return reward[rank].reward;

        if (reward_term_rank_max <= 0 || reward_term_rank_max + reward.Length > rank)
            return reward_term.reward;

        return null;
    }
}
