/*
 * Keeps fixed pools of fish and toy objects made from the children of two parent objects, hiding
 * them all at Start. Requests hand out the first inactive member after initializing it, or null
 * when every member is active. The pool lists exist only after Start has run. fight_done cancels
 * every active fish, and fish call Play_Particle when they hit the character.
 */
using UnityEngine;
using System.Collections.Generic;

public class place_field_045_fish_spawner : MonoBehaviour {

	public GameObject fish_pool;
	public GameObject toy_pool;

	List<GameObject> fish_list;
	List<GameObject> toy_list;

	public ParticleSystem particle_boom;

	void Start(){

		toy_list = new List<GameObject> ();
		fish_list = new List<GameObject> ();

		foreach (Transform obj in fish_pool.transform) {
			fish_list.Add (obj.gameObject);
			obj.gameObject.SetActive (false);
		}

		foreach (Transform obj in toy_pool.transform) {
			toy_list.Add (obj.gameObject);
			obj.gameObject.SetActive (false);
		}
	}

	public GameObject get_toy_object(int type, GameObject attatch_point){
		GameObject g = get_obj_from_pool (toy_list);
		// A null result means the pool is exhausted, and callers must handle it.
		if (g == null)
			return null;
		place_field_045_toy_object comp = g.GetComponent<place_field_045_toy_object> ();
		comp.initialize (type, attatch_point);
		return g;
	}
	public GameObject get_fish_object(int type, Transform fish_spawn_pos, BoxCollider fish_spawn_box){
		GameObject g = get_obj_from_pool (fish_list);
		if (g == null)
			return null;
		place_field_045_fish_object comp = g.GetComponent<place_field_045_fish_object> ();
		comp.initialize (type, fish_spawn_pos, fish_spawn_box);
		return g;
	}

	public void fight_done(){
		for (int i = 0; i < fish_list.Count; i++) {
			// Only active fish are cancelled. Each one then shrinks itself and deactivates, which
			// returns it to the pool.
			if (fish_list [i].activeSelf) {
				fish_list [i].GetComponent<place_field_045_fish_object> ().force_attack_cancelled ();
			}
		}
	}
		

	GameObject get_obj_from_pool(List<GameObject> targetPool){
		for (int i = 0; i < targetPool.Count; i++) {
			if (!targetPool [i].activeSelf) {
				return targetPool [i];
			}
		}
		return null;
	}

	public void Play_Particle(){
		// The burst is placed on the character, not on the fish.
		particle_boom.transform.position = anim.ins.character.transform.position;
		particle_boom.Play ();
	}
}
