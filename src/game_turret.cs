/*
 * Fires the turret selected by `no` while the game is in its fight state. Init_Fight returns at
 * once for an unusable turret; otherwise it starts a timer loop. Every attack_term seconds, that
 * loop notifies listeners, plays the attack animation and starts a burst of split hits. A crit
 * accumulator, reset by Refresher.Initiate, carries over from one burst to the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class game_turret : MonoBehaviour
{
	[SerializeField] ObscuredInt no;
	public System.Action action_attack;
	ObscuredFloat crit_now;
	IEnumerator cor;

	void Awake()
	{
		Refresher.Initiate.AddListener(Refresh_Init);
	}

	void Refresh_Init()
	{
		crit_now = 0f;
	}

	public void Init_Fight()
	{
		if (!player.ins.turret[no].canUse) return;
		if(cor != null) cor = null;
		cor = IE_fight();
		StartCoroutine(cor);
	}

	IEnumerator IE_fight()
	{
		float wait_time = (float)data.ins.setting.turret[no].attack_term;
		while (game.ins.state_now == game.state.fight)
		{
			yield return null;
			wait_time -= Time.deltaTime;
			if (wait_time <= 0f)
			{
				action_attack?.Invoke();
				anim.ins.turret[no].Anim_Play(anim_turret.State.attack);
				StartCoroutine(IE_attack());
				// Adding the term instead of resetting the timer keeps the overshoot, so the
				// cadence does not drift with frame time; for example, a term of 1.0 and a timer
				// at -0.02 gives 0.98.
				wait_time += (float)data.ins.setting.turret[no].attack_term;
			}
		}
	}
	IEnumerator IE_attack()
	{
		// An attack_split of 2 gives three hits 0.1 s apart, each dealing the turret damage
		// divided by three.
		int attack_times = (int)data.ins.setting.turret[no].attack_split + 1;
		double dmg = player.ins.turret[no].damage / attack_times;
		while (attack_times > 0)
		{
			bool isCrit = false;
			// Each hit adds crit_rate to a running total, and a hit crits once the total exceeds
			// 1, with 1 taken off. At a rate of 0.3, the totals before each hit run 0, 0.3, 0.6,
			// 0.9, 1.2, so the fifth hit crits.
			if (crit_now > 1f)
			{
				isCrit = true;
				crit_now -= 1f;
			}
			crit_now += player.ins.status.crit_rate;
			game.ins.Fight_Attack(dmg, isCrit);
			yield return new WaitForSeconds(0.1f);
			attack_times--;
		}
	}
}
