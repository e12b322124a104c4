/*
 * Waits a random delay while the state is active, then fires "fight_attack". The delay is chosen
 * on entry, and the counter restarts after each trigger.
 */
using UnityEngine;

public class fish_legend_essence_fight_state : StateMachineBehaviour {
        public float nextAttackTimeOffsetMin = 0;
        public float nextAttackTimeOffsetMax = 0;
        private float nextAttackTime = 0;
        private float nextAttackTimeCount = 0;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
                // The delay is drawn once per entry, so repeated attacks during one stay all use
                // the same interval.
                nextAttackTime = Random.Range(nextAttackTimeOffsetMin, nextAttackTimeOffsetMax);
                nextAttackTimeCount = 0;
        }

        public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
                nextAttackTimeCount += Time.deltaTime;
                // The comparison is strict, so if both bounds are 0 the trigger fires on the first
                // frame with a positive deltaTime.
                if(nextAttackTimeCount > nextAttackTime) {
                        animator.SetTrigger("fight_attack");
                        // The counter is reset to zero rather than reduced by the delay, so any
                        // overshoot past the delay is dropped.
                        nextAttackTimeCount = 0;
                }
        }
}
