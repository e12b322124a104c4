/*
 * Spins a score wheel when the place_special_000 charge is ready. The wheel turns several full
 * circles and lands on the stored random angle. The slice under that angle, scaled by the craft
 * level, is paid as mastery currency. The charge is then spent, a new angle is rolled for the next
 * spin, and the game is saved. A per-second refresh shows the charge countdown, a blank label
 * while spinning, or "Ready".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class prefab_place_special_000 : MonoBehaviour
{
	public Transform	circle			; //점수 수치들이 나와있는 원판입니다.
	public int[]		scores			; //circle에 나와있는 숫자배열입니다.
	public float		move_round_mult	; //원판을 돌리는 정도 (10은 1바퀴에서 10바퀴돌림), 기본값 3
	public float		move_speed_div	; //원판을 돌리는 속도 (0.5는 1회진동에서 1초에 2번돌림), 기본값 2
	public float		move_speed_min	; //원판을 돌리는 최소속도 (최소 이정도는 속도가 유지됨)
	private player_place_element		_myplace;

	private bool		isRunning;
	public HyperText	text_time		;
	private int			time_left		;

	private player_place_element myPlace
	{
		get
		{
            // The place entry is looked up once and cached.
            if (_myplace == null)
                _myplace = player.ins.place.dic["place_special_000"];
			return _myplace;
		}
	}
	public void Run( )
	{
		// The guards let only one spin run at a time, and only after the player is loaded and the
		// place is charged.
		if (isRunning) return;
		if (!player.isLoaded) return;
		if (!myPlace.charge_isReady)
		{
			ui.ins.alert.alert("alert_no_charge", true);
			return;
		}
		// The stored angle is truncated to a whole degree before the spin starts.
		StartCoroutine( IE_Run( (int)myPlace.rand ) );
	}
	private IEnumerator IE_Run( float target )
	{
		// This is set before Refresh_Sec so the label goes blank during the spin when no countdown
		// is showing.
		isRunning = true;
		Refresh_Sec();

		Vector3		origin = circle.localEulerAngles;
		float		now = origin.z % 360f;

		// Example: rand 100 with move_round_mult 3 gives a target of 1180.
		target += 360f * move_round_mult;

		sound.ins.Play_Sfx( "sfx_swing_down" );
		float		sound_rot = 0f;
		while (now != target)
		{
			// Each frame closes the fraction deltaTime/move_speed_div of the remaining angle, so
			// the wheel slows as it nears the target.
			float next = Mathf.Lerp(now, target, Time.deltaTime / move_speed_div);

			// move_speed_min is a floor in degrees per frame, capped so the step never passes the
			// target.
			if (next - now < move_speed_min)
				next = now + Mathf.Min(target - now, move_speed_min);

			sound_rot += next - now;
			// A tick plays about every 30 degrees of rotation.
			if (sound_rot > 30f)
			{
				sound.ins.Play_Sfx( "sfx_tic_pos" );
				sound_rot = 0f;
			}
			now = next;
			// The wheel snaps to the target once within one minimum step, which is what ends the
			// exact != loop.
			if (Mathf.Abs(now - target) < move_speed_min)
				now = target;
			origin.z = now;
			circle.localEulerAngles = origin;

			yield return null;
		}
		sound.ins.Play_Sfx( "sfx_fx_event" );

        // Example: target 1180 gives 1180 % 360 = 100. With 8 scores each slice is 45°, so 100 /
        // 45 gives slice 2.
        int		slice = (int)(Mathf.Abs(target) % 360f / (360 / scores.Length));
		// Example: a score of 100, craft level 2 and mult 0.5 pay 100 × (1 + 1) = 200.
		double	num = scores[slice] * (1 + ((float)myPlace.craft_lv * ((float)((data_craft_element_special)myPlace.craft).mult)));

		ui.ins.alert.alert( "alert_currency_get", false ,data.ins.currecny.mastery.toStringFormat(num, true));
		player.ins.currency.mastery.Add( num , circle.position);

		player.ins.record.Add_num( "record_place_special_000" , 1);
		myPlace.Use_charge();
		myPlace.Set_Rand_int(0, 360);

		player.ins.Save();

		Refresher.UI.Invoke();
		isRunning = false;
	}
	public enum State
	{
		idle		, //아무일도 안할 때
		running		,
	}

	void OnEnable()
	{
		Refresher.Sec.AddListener(Refresh_Sec);
		Refresh_Sec();
	}
	void OnDisable()
	{
		Refresher.Sec.RemoveListener(Refresh_Sec);
	}
	void Refresh_Sec( )
	{
		time_left = myPlace.charge_time_left;
		if (time_left > 0)
			text_time.text = time_left.sec_toTime();
		else if (isRunning)
			text_time.text = string.Empty;
		else
		{
			text_time.text = string.Empty;
			text_time.text = "Ready";
		}
	}
	public void Help( )
	{
		ui.ins.popup.Add_tutorial( "tutorial_special_000" );
	}

}
