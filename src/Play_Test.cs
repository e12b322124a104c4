/*
 * Runs a looping test sequence of states from pointer input, showing the current state and a
 * newest-first log in UI text, and progress in three fill bars. PointerDown and PointerUp pick a
 * coroutine by the current state, and the charge, shot, initiate and done coroutines then step
 * through states on timers. Done starts shot again, so the cycle repeats. Only one coroutine is
 * tracked in `coroutine`, and every chained start overwrites it, so a stop from input always hits
 * the newest step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Play_Test : MonoBehaviour
{
	public float damage;
	public float time_shot;
	public float time_wait;
	public float time_found;
	public float time_initiate;
	public float time_done;

	public enum state
	{
		idle,
		charge,
		shot,
		wait,
		found,
		initiate,
		fight_idle,
		done,
	}
	state state_now;
	public Text text_state;
	public Text text_log;
	IEnumerator coroutine;

	float charge_now;
	public Image bar_charge;
	public Image bar_life;
	public Image bar_time;

	float life_left;
	float time_left;
	float life_max = 100f;
	float time_max = 15f;

	/// <summary>
	/// Only a real transition is logged, but the label is rewritten on every call, so entering the
	/// same state twice gives one log line.
	/// </summary>
	void Set_State(state targetState)
	{
		if (state_now != targetState)
		{
			state_now = targetState;
			Add_Log("state:" + state_now.ToString());
		}
		text_state.text = state_now.ToString();
	}
	void Add_Log(string text)
	{
		MyDebug.print(text);
		// The new line is put before the old text, so the newest entry sits on top.
		text_log.text = text + "\n" + text_log.text;
	}

	IEnumerator IE_Charge()
	{
		Set_State(state.charge);
		charge_now = 0f;
		bar_charge.fillAmount = charge_now;
		// The bar gains half the frame time on each frame, so a full charge takes about two
		// seconds; for example, 125 frames of 0.016 s reach 1.0.
		while (charge_now < 1f)
		{
			charge_now += Time.deltaTime / 2f;
			bar_charge.fillAmount = charge_now;
			yield return null;
		}
		// The last frame can overshoot, for example 0.996 + 0.008 = 1.004, so the value is clamped
		// to 1. The state stays charge until PointerUp starts the shot.
		charge_now = Mathf.Clamp01(charge_now);
		bar_charge.fillAmount = charge_now;
	}
	IEnumerator IE_Shot()
	{
		Set_State(state.shot);
		yield return new WaitForSeconds(time_shot);

		Set_State(state.wait);
		yield return new WaitForSeconds(time_wait);

		Set_State(state.found);
		yield return new WaitForSeconds(time_found);

		coroutine = IE_Done();
		StartCoroutine(coroutine);
	}

	IEnumerator IE_Initiate()
	{
		Set_State(state.initiate);
		yield return new WaitForSeconds(time_initiate);

		Set_State(state.fight_idle);
		time_left = time_max;
		life_left = life_max;
		bar_time.fillAmount = time_left / time_max;
		bar_life.fillAmount = life_left / life_max;
		// The loop ends when the 15-second timer runs out, or when presses in PointerDown bring
		// life to zero or below. IE_Done then logs both remaining values.
		while (time_left > 0 && life_left > 0)
		{
			time_left -= Time.deltaTime;
			bar_time.fillAmount = time_left / time_max;
			yield return null;
		}

		coroutine = IE_Done();
		StartCoroutine(coroutine);
	}

	IEnumerator IE_Done()
	{
		Set_State(state.done);
		Add_Log(string.Format("time_left:{0} life_left:{1}", time_left, life_left));
		yield return new WaitForSeconds(time_done);

		coroutine = IE_Shot();
		StartCoroutine(coroutine);
	}

	/// <summary>
	/// A press in idle starts charging, and a press in found replaces the timed found wait with the
	/// fight. In fight_idle, each press takes damage off life, which IE_Initiate's loop checks
	/// every frame. Other states ignore the press.
	/// </summary>
	public void PointerDown()
	{
		switch (state_now)
		{
			case state.idle:
				if (coroutine != null)
					StopCoroutine(coroutine);
				coroutine = IE_Charge();
				StartCoroutine(coroutine);
				break;
			case state.found:
				if (coroutine != null)
					StopCoroutine(coroutine);
				coroutine = IE_Initiate();
				StartCoroutine(coroutine);
				break;
			case state.fight_idle:
				life_left -= damage;
				bar_life.fillAmount = life_left / life_max;
				break;
		}
	}
	/// <summary>
	/// A release during charge fires the shot even if the bar is not full. A release during wait
	/// cancels the chain and returns to idle, the only place the state is set back to idle.
	/// </summary>
	public void PointerUp()
	{
		switch (state_now)
		{
			case state.charge:
				if (coroutine != null)
					StopCoroutine(coroutine);
				coroutine = IE_Shot();
				StartCoroutine(coroutine);
				break;
			case state.wait:
				if (coroutine != null)
					StopCoroutine(coroutine);
				Set_State(state.idle);
				break;
		}
	}

}
