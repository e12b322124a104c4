/*
 * Aims a turret at a look target that is eased toward a goal every frame. Outside a fight, the
 * goal is a random point near the turret that is rerolled every 2 to 5 seconds. During a fight, it
 * is the fish's hit point. Set_Lookat then splits the aim into a yaw-only part and a pitch-only
 * part.
 */
using UnityEngine;

public class prefab_turret : MonoBehaviour 
{
	public Animator		animator		;
	public Transform	look_targeter	;
	private Vector3		look_target_pos	;
	private float		wait_time		;

	public Transform	trans_hor	;
	public Transform	trans_ver	;

	private void Awake()
	{
		look_target_pos = look_targeter.localPosition;
	}
	public void Anim_Play( anim_turret.State state )
	{
		if (animator == null)
			return;
		animator.SetTrigger( state.ToString() );
	}
	public void Anim_activate( bool active )
	{
		if (animator == null)
			return;
		animator.SetBool( "activated" , active );		
	}
	void LateUpdate()
	{
		if (player.isLoaded == false)
			return;
		if (wait_time <= 0f)
		{
			wait_time = Random.Range( 2f , 5f );
			look_target_pos = transform.position + Get_random_pos( );
		}
		else
		{
			// During a fight the wait timer does not count down, so random aiming resumes with the
			// leftover time after the fight.
			if (game.ins.state_now == game.state.fight)
				look_target_pos = anim.ins.fish.prefab.pos_hit.position;
			else
				wait_time -= Time.deltaTime;
		}
		look_targeter.position = Vector3.Lerp( look_targeter.position , look_target_pos , Time.deltaTime * 3f );
		Set_Lookat( look_targeter.position );
	}
	private void Set_Lookat( Vector3 target_pos )
	{
		Vector3 rot_origin = Vector3.zero;
		if (trans_hor != null)
		{
			// The horizontal part keeps only the yaw from LookAt, and the vertical part keeps only
			// the pitch.
			rot_origin = trans_hor.eulerAngles;
			trans_hor.LookAt( target_pos );
			trans_hor.eulerAngles = new Vector3( rot_origin.x , trans_hor.eulerAngles.y , rot_origin.z );
		}
		if (trans_ver != null)
		{
			rot_origin = trans_ver.eulerAngles;
			trans_ver.LookAt( target_pos );
			trans_ver.eulerAngles = new Vector3( trans_ver.eulerAngles.x , rot_origin.y , rot_origin.z );
		}
	}
	private Vector3 Get_random_pos( )
	{
		// The result is a point within a unit sphere centred 1.2 up and 1.2 forward of the turret.
		return Random.insideUnitSphere + new Vector3( 0f , 1f , 1f ) * 1.2f;
	}
}
