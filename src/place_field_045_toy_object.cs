/*
 * A decorative toy that follows an attach point each frame and hides itself, going back to the
 * spawner's pool, once that point is no longer active in the hierarchy.
 */
using UnityEngine;

public class place_field_045_toy_object : MonoBehaviour {

	public Mesh[] meshes;

	MeshFilter meshFilter;
	GameObject attatch_point;

	void Start(){
		if (meshFilter == null) {
			meshFilter = GetComponent<MeshFilter> ();
		}
	}

	void Update(){
		if (attatch_point.activeInHierarchy) {
			transform.position = attatch_point.transform.position;
		} else {
			this.gameObject.SetActive (false);
		}
	}

	// initialize
	public void initialize(int type, GameObject attatch_point){
		if (meshFilter == null) {
			meshFilter = GetComponent<MeshFilter> ();
		}
		meshFilter.mesh = meshes[type];
		this.attatch_point = attatch_point;
		transform.position = attatch_point.transform.position;
		// The rotation adds to whatever tilt the pooled object already had. The integer range
		// gives -45 to 44 degrees.
		transform.Rotate (0, 0, Random.Range(-45, 45));
		this.gameObject.SetActive (true);
	}
}
