using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public class prefab_place_special_001_cell : MonoBehaviour 
{
	/// <summary>
	/// A popup cell for place_special_001. Play shows it for about two seconds with the given type,
	/// and a click plays a good or bad sound and particle before hiding it. isPlaying stays true
	/// until Anim_isPlaying_false clears it.
	/// </summary>
	public Animator			myAnim			;
	[HideInInspector]
	public ObscuredInt		type			;
	[HideInInspector]
	public bool				isPlaying { get; private set; }
	
	private Coroutine		playCoroutine	;

	public void Play( int type )
	{
		// Calls made while a play is in progress are ignored.
		if (isPlaying)
			return;
		isPlaying = true;
		this.type = type;
		playCoroutine = StartCoroutine( IE_Play() );
	}
	private IEnumerator IE_Play()
	{
		myAnim.SetInteger( "type" , type );
		myAnim.SetBool( "active" , true );
		sound.ins.Play_Sfx( "sfx_pop_neg" );

		// If the cell is not clicked, it deactivates itself after two seconds.
		float timer = 2f;
		while (timer > 0f)
		{
			yield return null;
			timer -= Time.deltaTime;
		}
		myAnim.SetBool( "active" , false );
	}
	public void Click( )
	{
		// Type 0 counts as a bad cell, and any other type counts as a good one.
		if (type == 0)
		{ //bad
			sound.ins.Play_Sfx( "sfx_fx_fail" );
			anim.ins.particle.Play( transform.position + Vector3.back * 0.1f , 2 );
		}
		else
		{ //good
			sound.ins.Play_Sfx( "sfx_pop_pos" );
			anim.ins.particle.Play( transform.position + Vector3.back * 0.1f , 1 );
		}
		Stop( );
	}
	public void Stop( )
	{
		myAnim.SetBool("active", false);
		stopGameplayCoroutine();
	}
	/// <summary>
	/// This is the only place that clears isPlaying, so Play stays locked until it runs.
	/// </summary>
	public void Anim_isPlaying_false( )
	{
		isPlaying = false;
		stopGameplayCoroutine();
	}
	private void stopGameplayCoroutine()
	{
		if (playCoroutine != null)
		{
			StopCoroutine(playCoroutine);
			playCoroutine = null;
		}
	}
}
