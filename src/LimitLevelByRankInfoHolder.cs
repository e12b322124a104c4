/*
 * Serializable list of rank-to-max-level pairs that UpgradeManager reads for level caps.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LimitLevelByRankInfoHolder
{
    public List<RankLvPair> limit_max_level_by_rank;
}
