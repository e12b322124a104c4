/*
 * Runs a boss's waiting state. On entry it draws a random delay between the inspector minimum and
 * maximum. Each update it adds frame time until the delay is passed, then sets the prepare_attack
 * trigger.
 */
using UnityEngine;

public class boss_039_state_wait : StateMachineBehaviour {
    public float nextAttackTimeOffsetMin;
    public float nextAttackTimeOffsetMax;

    private float nextAttackTime;
    private float nextAttackTimeCount;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        nextAttackTime = Random.Range(nextAttackTimeOffsetMin, nextAttackTimeOffsetMax);
        nextAttackTimeCount = 0.0f;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        nextAttackTimeCount += Time.deltaTime;
        if(nextAttackTimeCount > nextAttackTime) {
            animator.SetTrigger("prepare_attack");
            // Only the count restarts here; a new delay is drawn only on the next state entry.
            nextAttackTimeCount = 0.0f;
        }
    }
}
