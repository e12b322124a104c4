/*
 * Tracks how far the fish's remaining life has climbed during a fight. While the game stays in the
 * fight state, a coroutine runs each frame and raises two counters, rate_now and lv_now, until the
 * thresholds they point to exceed game.ins.life_left.
 */
using System.Collections.Generic;
using UnityEngine;

public class game_fish_infinite : MonoBehaviour
{
	public const double LV_MULT = 1.0007;

	public int rate_now;
	public double life_target_rate_before;
	public double life_target_rate;

	public int lv_now;
	public double life_target_lv;

	System.Collections.IEnumerator cor;
	public void Play()
	{
		// Stopping the running loop first means only one loop runs at a time, and every restart
		// resets all four values.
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
			// Thresholds only grow, so several steps can happen in one frame; rate steps read the
			// base life curve every tenth level, e.g. rate_now 3 uses Get_fish_life_base(30).
			while (life_target_rate < game.ins.life_left)
			{
				rate_now++;
				life_target_rate_before = life_target_rate;
				life_target_rate = data.ins.setting.Get_fish_life_base(rate_now * 10) * game.ins.fish.fish.time;
			}

			while (life_target_lv < game.ins.life_left)
			{
				lv_now++;
				life_target_lv = data.ins.setting.Get_fish_life_base(lv_now) * game.ins.fish.fish.time;
			}

			yield return null;
		}
		cor = null;
	}
}
