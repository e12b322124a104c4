/*
 * A pooled fish that drifts between random points inside a box, then spins in place and chases the
 * player's character. Update runs one step of the current state each frame; move_target is the
 * transform that actually moves and turns, while look_target marks the wander waypoint it heads
 * for. The spawner must call initialize before the fish is used, because that sets the float box,
 * the mesh and the first waypoint. Reaching the character plays the spawner's burst and takes one
 * second off the game clock. Enough touches, or a call to force_attack_cancelled, shrink the fish
 * away instead.
 */
using UnityEngine;

public class place_field_045_fish_object : MonoBehaviour {

	public const float rotate_speed = 1200f;

	public float speed = 2f;
	private enum state {
		swim,
		prepare_attack,
		look_player,
		attack_player,
		attack_cancelled
	}
	/// <summary>
	/// Number of waypoints the fish reaches before it turns to attack; with 4, the fourth arrival
	/// starts the spin.
	/// </summary>
	public float refresh_target_count_max = 4f;
	public Mesh[] meshes;

	public GameObject move_target;

	public GameObject look_target;

	public GameObject mesh_target;


	private BoxCollider _boxCollider;
	/// <summary>
	/// Looked up lazily with the first BoxCollider found on this object or its children.
	/// </summary>
	BoxCollider boxCollider {
		get {
			if (_boxCollider == null)
				_boxCollider = GetComponentInChildren<BoxCollider> ();
			return _boxCollider;
		}
	}

	MeshFilter meshFilter;

	state cur_state;

	/// <summary>
	/// Total spin before the attack, in degrees: three full turns.
	/// </summary>
	float total_rotation_amount = 720f + 360f;
	float refresh_target_count;
	float current_rotation_amount;
	float _rotate_speed;

	float initial_rot;
	float target_rot;
	float rot_time = 1f;
	float rot_time_count;

	Transform spawn_position;
	BoxCollider fish_float_box;

	public int touch_counts_to_explode;
	int touch_count;

	void Awake(){
		meshFilter = mesh_target.GetComponent<MeshFilter> ();
		cur_state = state.swim;
	}

	void Update(){
		switch (cur_state) {
		case state.swim:
			{
				update_swim ();
			}
			break;
		case state.prepare_attack:
			{
				update_prepare_attack ();
			}
			break;
		case state.look_player:
			{
				update_look_player ();
			}
			break;
		case state.attack_player:
			{
				update_attack_player ();
			}
			break;
		case state.attack_cancelled:
			{
				update_attack_cancelled ();
			}
			break;
		}
	}

	void update_swim(){
		// Lerp only approaches the waypoint and never lands on it, so the snap below at 0.1 units
		// is what makes the two positions exactly equal and lets the else branch run.
		if (look_target.transform.position != move_target.transform.position) {
			Vector3 target_pos = look_target.transform.position;
			// Aims at the waypoint flattened to the fish's own z, so turning ignores depth.
			target_pos.z = move_target.transform.position.z;

			move_target.transform.LookAt (target_pos);

			if (Vector3.Distance (move_target.transform.position, look_target.transform.position) <= 0.1f) {
				move_target.transform.position = look_target.transform.position;
			} else {
				move_target.transform.position = Vector3.Lerp (move_target.transform.position, look_target.transform.position, Time.deltaTime * speed);
			}
		} else {
			// A fresh waypoint is set even on the arrival that starts the attack, so the fish
			// wanders on from there if the attack is later cancelled.
			refresh_target_pos ();
			refresh_target_count++;
			if (refresh_target_count >= refresh_target_count_max) {
				current_rotation_amount = 0f;
				_rotate_speed = rotate_speed;
				move_target.transform.LookAt (z_aligned_lookat(anim.ins.character.transform.position));
				cur_state = state.prepare_attack;
			}
		}
	}

	void update_prepare_attack(){
		float rest = total_rotation_amount - current_rotation_amount;
		// Spins at full speed until 360 degrees remain, then slows in proportion to what is left.
		// For example, 180 remaining gives 600 degrees per second. The slowdown decays the
		// remainder from 360 to 1 in about 1.8 seconds.
		if (rest <= 360f) {
			_rotate_speed = rotate_speed * (rest / 360f);
			if (rest <= 1f) {
				cur_state = state.attack_player;
			}
		}
		float rotAmount = _rotate_speed * Time.deltaTime;
		// The spin is about the fish's local x axis.
		move_target.transform.Rotate (new Vector3(rotAmount,0,0));
		current_rotation_amount += rotAmount;
	}

	float angle_between_points(Vector2 p1, Vector2 p2){
		float ang = Mathf.Atan2 (p2.y - p1.y, p2.x - p1.x) * 57.29578f;
		if (ang < 0) {
			ang += 360f;
		}
		return ang;
	}

	Vector3 z_aligned_lookat(Vector3 target){
		return new Vector3 (target.x, target.y, move_target.transform.position.z);
	}

	void update_look_player(){
		float t = rot_time_count / rot_time;

		look_target.transform.RotateAround (move_target.transform.position, Vector3.forward, 1);
		rot_time_count += Time.deltaTime;
		move_target.transform.LookAt (look_target.transform);

		Debug.Log ("Move Target Angle : " + move_target.transform.localEulerAngles.x + ", target_rot : " + target_rot);

		if (Mathf.Abs (move_target.transform.localEulerAngles.x - target_rot) <= 5f) {
			cur_state = state.attack_player;

		}
	}

	void update_attack_player(){
		Vector3 target_pos = anim.ins.character.transform.position;
		target_pos.z = move_target.transform.position.z;

		move_target.transform.LookAt (target_pos);

		// The chase aims with a flattened z but measures and lerps in full 3D, so a depth gap
		// alone can keep the fish from hitting.
		if (Vector3.Distance (move_target.transform.position, anim.ins.character.transform.position) <= 0.5f) {

			// This lookup requires the fish to sit under the spawner in the hierarchy.
			GetComponentInParent<place_field_045_fish_spawner> ().Play_Particle ();
			sound.ins.Play_Sfx ("sfx_wind_burn");
			game.ins.time_left -= 1;
			this.gameObject.SetActive (false);
			boxCollider.enabled = false;


		} else {
			move_target.transform.position = Vector3.Lerp (move_target.transform.position, anim.ins.character.transform.position, Time.deltaTime * speed);
		}
	}

	// initialize
	public void initialize(int type, Transform fish_spawn_pos, BoxCollider fish_float_box){

		cur_state = state.swim;
		// The fish is still inactive when the spawner first initializes it, so Awake may not have
		// run yet. That is why the mesh filter is fetched here too.
		if (meshFilter == null) {
			meshFilter = mesh_target.GetComponent<MeshFilter> ();
		}
		// type indexes meshes and must be below its length.
		meshFilter.mesh = meshes[type];
		move_target.transform.position = fish_spawn_pos.position;
		// Resets the scale, because update_attack_cancelled leaves it at zero.
		move_target.transform.localScale = Vector3.one;
		this.fish_float_box = fish_float_box;
		refresh_target_count = 0f;
		touch_count = 0;
		refresh_target_pos ();
		boxCollider.enabled = true;
		this.gameObject.SetActive (true);
	}
		
	void refresh_target_pos(){
		look_target.transform.position = get_next_target_pos();
	}

	Vector3 get_next_target_pos(){
		return new Vector3 (Random.Range(fish_float_box.bounds.min.x, fish_float_box.bounds.max.x), 
			Random.Range(fish_float_box.bounds.min.y, fish_float_box.bounds.max.y),
			Random.Range(fish_float_box.bounds.min.z, fish_float_box.bounds.max.z))
		;
	}

	public void onTouched(){
		touch_count++;
		// Touches below the threshold only send the fish to a new waypoint. With
		// touch_counts_to_explode at 0 or 1, the first touch cancels it. The collider is turned
		// off so that no further touches arrive.
		if (touch_count >= touch_counts_to_explode) {
			cur_state = state.attack_cancelled;
			boxCollider.enabled = false;
		} else {
			refresh_target_pos ();
		}
	}

	public void force_attack_cancelled(){
		cur_state = state.attack_cancelled;
	}

	void update_attack_cancelled(){
		// Shrinks by a fifth each frame, so the fade depends on the frame rate. Starting from 1,
		// the scale drops below 0.05 on the 14th frame.
		move_target.transform.localScale = move_target.transform.localScale * 0.8f;
		if (move_target.transform.localScale.x < 0.05f) {
			move_target.transform.localScale = Vector3.zero;
			this.gameObject.SetActive (false);
		}
	}
}
