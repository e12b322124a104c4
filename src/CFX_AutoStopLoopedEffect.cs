/*
 * Counts down effectDuration seconds from each enable, then stops the particle system with its
 * children and disables any CFX_Demo_Translate on this object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour {

	public float effectDuration = 2.5F;
	private float d;

	void OnEnable () {
		d = effectDuration;
	}

	void Update () {
		// Once d reaches zero it stays there, so the stop runs once per enable.
		if (d > 0) {
			d -= Time.deltaTime;
			if (d <= 0) {
				GetComponent<ParticleSystem>().Stop(true);
				CFX_Demo_Translate translate = gameObject.GetComponent<CFX_Demo_Translate>();
				if (translate != null) {
					translate.enabled = false;
				}
			}
		}
	}

}
