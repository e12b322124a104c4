/*
 * Because of ExecuteInEditMode, this also runs in the editor. Every frame it copies emission into
 * the emission colour of each renderer's shared material, which affects every object using that
 * material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class prefab_place_special_portal_anim : MonoBehaviour
{
    public MeshRenderer[] meshRenderers;
    public AudioSource audioSource;
    public float emission;
    public float volume;
    float distance_max = 20;
    Color color = new Color();

    private void Update()
    {
        for (int i = 0, n = meshRenderers.Length; i < n; i++)
        {
            color.r = emission;
            color.g = emission;
            color.b = emission;
            color.a = 1;
            meshRenderers[i].sharedMaterial.SetColor("_EmissionColor", color);
        }
        // The volume fades with horizontal distance: full at x 0, half at x ±10, and zero at x
        // ±20.
        audioSource.volume = volume * ((distance_max-Mathf.Abs(this.transform.position.x)) / distance_max) ;
    }
}
