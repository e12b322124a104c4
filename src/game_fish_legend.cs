/*
 * Does the same per-frame life tracking as the infinite fish, and also recomputes amber_num each
 * frame from the two counters. Place stats, the legend upgrade and the highest cleared dimension
 * all scale that value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class game_fish_legend : MonoBehaviour
{
	public const double LV_MULT = 1.0007;
	public int rate_now;
	public double life_target_rate_before;
	public double life_target_rate;

	public int lv_now;
	public double life_target_lv;

	public double amber_num;

	System.Collections.IEnumerator cor;
	public void Play()
	{
		if (cor != null)
		{
			StopCoroutine(cor);
			cor = null;
		}

		cor = IE_Play();
		StartCoroutine(cor);
	}
	System.Collections.IEnumerator IE_Play()
	{
		//state init.
		rate_now = 0;
		life_target_rate = 1;
		lv_now = 0;
		life_target_lv = 1;

		//loop
		while (game.ins.state_now == game.state.fight)
		{
			while (life_target_rate < game.ins.life_left)
			{
				rate_now++;
				// Keeps the threshold just passed, so the current rate band runs from this value
				// up to life_target_rate.
				life_target_rate_before = life_target_rate;
				life_target_rate = data.ins.setting.Get_fish_life_base(rate_now * 10) * game.ins.fish.fish.time;
			}

			while (life_target_lv < game.ins.life_left)
			{
				lv_now++;
				life_target_lv = data.ins.setting.Get_fish_life_base(lv_now) * game.ins.fish.fish.time;
			}

			// For example, with rate_now 5, lv_now 0, a stat sum of 0, no upgrade and
			// highest_cleared_dimension 0, the result is 5 × 1 × 1 × 1 × 1 = 5. With the upgrade
			// it becomes 15.
			amber_num = (rate_now * Math.Pow(LV_MULT, lv_now)) * (1 + player.ins.place.Get_dic(game.ins.fish.now_place).Get_Stat_Sum()) * (player.ins.place.place_legend_upgrade ? 3 : 1);
			// Dimension 0 gives ×1, and each cleared dimension adds one more whole multiple.
			double multiplier = player.ins.dimension.highest_cleared_dimension + 1;
			amber_num *= multiplier;
			yield return null;
		}
		cor = null;
	}
}
