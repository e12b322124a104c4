/*
 * Serializable pair of obscured ints holding a level and a rank, both zero by default.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class RankLvPair {

	public ObscuredInt lv;
	public ObscuredInt rank;

	public RankLvPair()
	{
		lv = 0;
		rank = 0;
	}

	public RankLvPair(int lv, int rank)
	{
		this.lv = lv;
		this.rank = rank;
	}
}
