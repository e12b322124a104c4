/*
 * Each animator update copies the state's normalized playback time into the idle_cycle_offset
 * float parameter.
 */
using UnityEngine;

public class CycleOffsetStateMachine : StateMachineBehaviour {
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        animator.SetFloat("idle_cycle_offset", stateInfo.normalizedTime);
    }
}
