/*
 * On entering an animator state, picks a random attack type and fires the matching start trigger,
 * so the chosen attack animation begins. Nothing is stored between entries, so each entry picks
 * again.
 */
using UnityEngine;

public class boss_039_state_prepareattack : StateMachineBehaviour {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
                playRandomAttackAnimation(animator);
        }
        private void playRandomAttackAnimation(Animator animator) {
                Boss_039_Attack_Type attackType = getRandomAttackType();

                // Only the two listed cases set a trigger. Any other value leaves the animator
                // unchanged.
                switch(attackType) {
                        case Boss_039_Attack_Type.Attack_Left:
                                animator.SetTrigger("attack_left_begin");
                                break;
                        case Boss_039_Attack_Type.Attack_Right:
                                animator.SetTrigger("attack_right_begin");
                                break;
                }
        }

        private Boss_039_Attack_Type getRandomAttackType() {
                 // The integer form of Random.Range excludes its upper bound, so the index runs
                 // from 0 to count minus one. For example, a count of 2 gives Range(0, 2), which
                 // returns 0 or 1.
                 int randomIdx = Random.Range(0, System.Enum.GetValues(typeof(Boss_039_Attack_Type)).Length);

                // The index is cast straight to the enum, which picks the member whose underlying
                // value equals it.
                return (Boss_039_Attack_Type)randomIdx;
        }
}
