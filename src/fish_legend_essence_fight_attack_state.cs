/*
 * Each entry into this animator state has the prefab_fish_legend_essence component on the
 * animator's object summon projectiles.
 */
using UnityEngine;

public class fish_legend_essence_fight_attack_state : StateMachineBehaviour {
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
                animator.GetComponent<prefab_fish_legend_essence>().SummonProjectiles();
        }
}
