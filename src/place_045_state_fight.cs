/*
 * Requests shots at intervals while the fight state runs. Entry draws a term between min_shot_term
 * and max_shot_term, and each update adds frame time until it exceeds the term, then sets
 * fight_to_shot.
 */
using UnityEngine;

public class place_045_state_fight : StateMachineBehaviour {
    public float min_shot_term, max_shot_term;
    private float shot_term, shot_term_count;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        shot_term = Random.Range(min_shot_term, max_shot_term);
        shot_term_count = 0;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        shot_term_count += Time.deltaTime;
        // The counter restarts with the trigger, so one shot is asked for per term.
        if (shot_term_count > shot_term) {
            animator.SetTrigger("fight_to_shot");
            shot_term_count = 0;
        }
    }

    /// <summary>
    /// Exit changes nothing; the next entry resets both values.
    /// </summary>
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }
}
