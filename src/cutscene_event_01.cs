using UnityEngine;

/// <summary>
/// Scene script of cutscene 01: each event plays the animation of the same name.
/// </summary>
public class cutscene_event_01 : MonoBehaviour {
    public Animator animator;

    public void scene_05_after_script () {
        animator.SetTrigger("scene_05_after_script");
    }

    public void scene_11_before_script () {
        animator.SetTrigger("scene_11_before_script");
    }

    public void scene_15_after_script () {
        animator.SetTrigger("scene_15_after_script");
    }

    public void scene_17_before_script () {
        animator.SetTrigger("scene_17_before_script");
    }
}
