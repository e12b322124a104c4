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
        // The counter is never reset here, so the trigger is set every frame until the state is
        // left.
        if (shot_term_count > shot_term) {
            animator.SetTrigger("fight_to_shot");
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
    }
}
