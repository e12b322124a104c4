/*
 * Every frame, reapplies the chosen lock state and time to the linked ambient animation.
 */
using UnityEngine;
public class anim_ambient_manualChanger : MonoBehaviour {
	public anim_ambient animAmbient;
	public anim_ambient.LockState state;
	public float time;
	private void Update()
	{
		animAmbient.Set_LockState( state , time );
	}
}
