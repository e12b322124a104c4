/*
 * Holds the ship's attachment points and switches its idle and move particle sets.
 */
using UnityEngine;

public class prefab_ship : MonoBehaviour 
{
	public Transform	pos_character;
	public Transform	pos_inven;
	public Transform	pos_skill;
	public Transform[]	pos_turret;

	public ParticleSystem[] particles_idle	;
	public ParticleSystem[] particles_move	;


	public enum State
	{
		idle		, //대기상태
		move		, //이동
	}
	/// <summary>
	/// The state is compared with State as an int. The matching set plays if it is not already
	/// playing, and the other set stops; any other value stops both sets.
	/// </summary>
	public void Set_particles( int state )
	{
		foreach (ParticleSystem particle in particles_idle)
		{
			if (state == (int)State.idle)
			{
				if (particle.isPlaying == false)
					particle.Play();
			}
			else
				particle.Stop();
		}
		foreach (ParticleSystem particle in particles_move)
		{
			if (state == (int)State.move)
			{
				if (particle.isPlaying == false)
					particle.Play();
			}
			else
				particle.Stop();
		}
	}
}
