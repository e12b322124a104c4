/*
 * Plays a periodic sonar ping while the sonar is active. When the countdown reaches zero, it plays
 * a sound if that setting is on, fires Refresh_Sonar for listeners, and restarts the countdown.
 */
using System;
using UnityEngine;

public class game_sonar : MonoBehaviour {
	public float time_sonar = 4;
	public static System.Action Refresh_Sonar;
	private bool _isActive;

	private float time_sonar_now;
	public bool isActive {
		// Both the local flag and the player's sonar status must be true.
		get { return _isActive && player.ins.status.sonar_enabled; }
		set { _isActive = value; }
	}
	void Awake () {
		// The first ping comes after time_sonar seconds (4 by default), and every later ping comes
		// after 5 seconds.
		time_sonar_now = time_sonar;
	}
	void Update () {
		if (!player.isLoaded) return;
		if (!isActive) return;
		if(time_sonar_now <= 0)
		{
			if (addon.ins.setting.sound_sonar) sound.ins.Play_Sfx("sfx_sonar");
			if (Refresh_Sonar != null)
				Refresh_Sonar();
			time_sonar_now = 5;
		}
		time_sonar_now -= Time.deltaTime;
	}
}
