/*
 * Pulses the renderer's emission every frame as baseColor times a sine wave that swings between
 * emissiveMin and emissiveMax once per emissiveCycleTime seconds.
 */
using UnityEngine;

public class GarlicSlowEmissive : MonoBehaviour {

    Renderer myRenderer;
    public Color baseColor;

    public float emissiveMin = 0.7f;
    public float emissiveMax = 1f;
    public float emissiveCycleTime = 1f;

    float startTime;

	// Use this for initialization
	void Start () {
        myRenderer = GetComponent<Renderer>();
        startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
        Material myMaterial = myRenderer.material;

        float currentEmissiveValue = getCurrentEmissiveValue();

        Color currentColor = baseColor * currentEmissiveValue;
        myMaterial.SetColor("_EmissionColor", currentColor);
	}

    float getCurrentEmissiveValue()
    {
        float emissiveGap = emissiveMax - emissiveMin;

        float fullCycle = 2 * Mathf.PI;
        float cycleFrequency = fullCycle / emissiveCycleTime;

        float emissiveScale = emissiveGap / 2;


        // The sine in -1..1 times half the gap, plus half the gap, gives 0..gap; with defaults 0.7
        // and 1 the value swings from 0.7 to 1 and is 0.85 at the moment Start ran.
        float currentEmissiveValue = emissiveMin + (Mathf.Sin((Time.time - startTime) * cycleFrequency) * emissiveScale + emissiveScale);
        return currentEmissiveValue;
    }
}
