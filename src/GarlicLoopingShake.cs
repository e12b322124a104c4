/*
 * Jitters an object around the world position it had at Start. The static helpers add the
 * component only when it is absent and remove it only when it is present, so shaking can be
 * toggled repeatedly on any GameObject.
 */
using UnityEngine;

public class GarlicLoopingShake : MonoBehaviour {

    public float shakeAmount = 0.1f;
    Vector3 originalPos;

	// Use this for initialization
	void Start () {
        originalPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
        // Each frame's offset is drawn fresh from originalPos rather than added to the last one,
        // so the object never drifts; with shakeAmount 0.1 every axis stays within 0.1 of it.
        transform.position = originalPos + new Vector3(
            Random.Range(-shakeAmount, shakeAmount),
            Random.Range(-shakeAmount, shakeAmount),
            Random.Range(-shakeAmount, shakeAmount));
	}

    public static GarlicLoopingShake AttatchScript(GameObject target)
    {
        GarlicLoopingShake script = target.GetComponent<GarlicLoopingShake>();
        if (script != null)
        {
            return script;
        }
        else
        {
            return target.AddComponent<GarlicLoopingShake>();
        }
    }

    public static void DetatchScript(GameObject target)
    {
        GarlicLoopingShake script = target.GetComponent<GarlicLoopingShake>();
        if (script == null)
        {
            return;
        }
        else
        {
            Destroy(script);
        }
    }
}
