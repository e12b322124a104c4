/*
 * Sets one face texture as both main and emission map on the shared material; the index is
 * clamped, so -1 gives the first face.
 */
using UnityEngine;
using System.Collections.Generic;

public class prefab_fish_legend_mermaid_face : MonoBehaviour {
    public List<Texture2D> texture_faces;
    public SkinnedMeshRenderer rend;
    public void Change_Face(int no) {
        no = Mathf.Clamp(no, 0, texture_faces.Count - 1);
        rend.sharedMaterial.SetTexture("_MainTex", texture_faces[no]);
        rend.sharedMaterial.SetTexture("_EmissionMap", texture_faces[no]); 
    }
}
