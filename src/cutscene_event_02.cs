using UnityEngine;

/// <summary>
/// Scene script of cutscene 02.
/// </summary>
public class cutscene_event_02 : MonoBehaviour {
    public Animator animator;

    public void scene_01_before_script () {
        animator.SetTrigger("scene_01_before_script");
    }
}
