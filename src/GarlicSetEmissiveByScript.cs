/*
 * Sets the material's emission color once at Start to its base color scaled by
 * targetEmissiveValue, converted from linear to gamma space.
 */
using UnityEngine;

public class GarlicSetEmissiveByScript : MonoBehaviour {

    Renderer myRenderer;
    Color baseColor;

    [Range(0.0f, 1.0f)]
    public float targetEmissiveValue = 1f;

	// Use this for initialization
	void Start () {
	    myRenderer = GetComponent<Renderer>();
        baseColor = myRenderer.material.color;
        Color newColor = baseColor * Mathf.LinearToGammaSpace(targetEmissiveValue);
        myRenderer.material.SetColor("_EmissionColor", newColor);
	}
	
}
