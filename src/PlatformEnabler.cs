/*
 * On Awake, shows or hides its GameObject by the Android flag alone.
 */
using UnityEngine;

public class PlatformEnabler : MonoBehaviour {

	public bool Ios;
	public bool Ios_Ipad;
	public bool Android;

	void Awake()
	{
		gameObject.SetActive (Android);
	}
}
