/*
 * Moves a child projectile from its parent's position to a target over time_shot seconds, triggers
 * the explosion, waits time_exp, then Reload puts it back under the parent with the idle trigger.
 * Shot stops any running flight before starting a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class Projectile : MonoBehaviour {

	enum anim_trigger
	{
		idle,
		shot,
		exp
	}
	public Transform _parent { get; private set; }
	/// <summary>
	/// Caches the first parent so Reload can reattach the projectile after it is detached; IE_Shot
	/// reads it before detaching.
	/// </summary>
	Transform parent {
		get {
			if (_parent == null)
				_parent = transform.parent;
			return _parent;
		}
	}

	private Animator _animator;
	Animator animator{
		get {
			if (_animator == null)
				_animator = GetComponent<Animator> ();
			return _animator;
		}
	}
	public float time_shot;
	public float time_exp;

	private IEnumerator cor;

	public void Shot (Transform target)
	{
		if (cor != null)
			StopCoroutine (cor);

		cor = IE_Shot(target);
		StartCoroutine(cor);
	}

	IEnumerator IE_Shot(Transform target)
	{
		Vector3 pos_start = parent.position;
		Vector3 pos_target = target.position;

		if(time_shot > 0f)
		{
			Reload ();
			transform.parent = null;
			animator.SetTrigger (anim_trigger.shot.ToString ());

			float time_moved = 0f;

			while (time_moved < 1f) {

				// Progress grows by deltaTime/time_shot each frame: with time_shot 0.5 and
				// 0.02-second frames it adds 0.04 and reaches 1 after 25 frames.
				time_moved += Time.deltaTime / time_shot;
				if (time_moved > 1f)
					time_moved = 1f;

				transform.position = Vector3.Lerp (pos_start, pos_target, time_moved);
				yield return null;
			}
		}
			
		transform.position = pos_target;
		animator.SetTrigger (anim_trigger.exp.ToString ());
		yield return new WaitForSeconds (time_exp);

		Reload ();
	}

	void Reload()
	{
		transform.parent = parent;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		animator.SetTrigger (anim_trigger.idle.ToString ());
	}
}
