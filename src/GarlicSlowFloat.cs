/*
 * Bobs the object up and down around its Start position by a sine of amplitude floatAmount and
 * period floatCycleTime, taking x from Start and z from the current transform each frame.
 */
using UnityEngine;

public class GarlicSlowFloat : MonoBehaviour {

    Vector3 originalPos;

    public float floatAmount = 0.2f;
    public float floatCycleTime = 5f;

    float startTime;

	// Use this for initialization
	void Start () {
        originalPos = transform.position;
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        float fullCycle = 2 * Mathf.PI;
        float cycleFrequency = fullCycle / floatCycleTime;

        float yGap = Mathf.Sin((Time.time - startTime) * cycleFrequency) * floatAmount;

        Vector3 currentPos = originalPos;
        currentPos.y += yGap;

        transform.position = new Vector3(currentPos.x, currentPos.y, transform.position.z);
	}
}
