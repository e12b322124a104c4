using UnityEngine;

/// <summary>
/// Scene script of cutscene 00: each event plays the animation of the same name.
/// </summary>
public class cutscene_event_00 : MonoBehaviour {
    public Animator animator;

    public void event_01 () {
        animator.SetTrigger("event_01");
    }

    public void event_10 () {
        animator.SetTrigger("event_10");
    }
}
