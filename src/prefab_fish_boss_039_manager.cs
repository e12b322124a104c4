/*
 * Runs a boss's leg attacks. activateTouchCollider arms one leg's touch box, warning image and
 * attack glow. Each touch of that leg raises a counter, and reaching attackCancelTouchCount
 * cancels the attack. attack_success disarms everything. Unless the Attack layer is already
 * heading into attack_cancelled, it also plays that side's particle, shakes and rolls the camera,
 * and takes timeDecreaseAmountWhenAttacked off the game's time_left. Both legs share one touch
 * counter, and it is reset when an attack is armed, cancelled or landed. Awake picks the amber
 * object for the player's current dimension.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class prefab_fish_boss_039_manager : MonoBehaviour {
    public GameObject rightLegTouchbox;
    public GameObject leftLegTouchbox;
    public Image UIRightAttackWarning;
    public Image UILeftAttackWarning;
    public ParticleSystem onRightAttackParticle;
    public ParticleSystem onLeftAttackParticle;

    public GameObject amber_base;
    public GameObject amber_parallel;

    /// <summary>
    /// Touches needed to cancel; because the check is &gt;=, a value of 0 or less cancels on the
    /// first touch.
    /// </summary>
    public int attackCancelTouchCount;
    public float timeDecreaseAmountWhenAttacked;
    private boss_039_emissive_manager emissiveManager;
    private Animator animator;

    private int currentTouchCount;

    void Awake() {
        emissiveManager = GetComponent<boss_039_emissive_manager>();
        animator = GetComponent<Animator>();
        initAmber();
    }

    public void initialize_done() {
        animator.SetTrigger("initialize_done");
    }

    public void fight_done() {
        animator.SetTrigger("fight_done");
    }

    public void attack_success(Boss_039_Attack_Type attackType) {
        emissiveManager.setupIdleEmissive();
        inactivateAllTouchBoxes();
        inactivateWarningUIs();
        currentTouchCount = 0;

        int layerIndex = animator.GetLayerIndex("Attack");
        // Reads the next state, not the current one, so a cancel transition already under way
        // suppresses the hit effects; the disarming above has still happened.
        bool isAttackCancelled = animator.GetNextAnimatorStateInfo(layerIndex).IsName("attack_cancelled");
        if(isAttackCancelled) {
            return;
        }

        switch(attackType) {
            case Boss_039_Attack_Type.Attack_Left:
                // The object is activated so the particle can play, and Clear drops particles left
                // over from an earlier hit.
                onLeftAttackParticle.gameObject.SetActive(true);
                onLeftAttackParticle.Clear();
                onLeftAttackParticle.Play();
                break;
            case Boss_039_Attack_Type.Attack_Right:
                onRightAttackParticle.gameObject.SetActive(true);
                onRightAttackParticle.Clear();
                onRightAttackParticle.Play();
                break;
        }

        shakeCamera(attackType);
        game.ins.time_left -= timeDecreaseAmountWhenAttacked;
    }

    private void inactivateWarningUIs() {
        UILeftAttackWarning.gameObject.SetActive(false);
        UIRightAttackWarning.gameObject.SetActive(false);
    }

    void shakeCamera(Boss_039_Attack_Type attackType) {
        // Pauses the camera's position lerp; the punch below names restartPositionLerp as its
        // completion callback, which runs after its five seconds.
        cam.ins.game.pausePositionLerp();

        GameObject camObject = cam.ins.game.gameObject;
        iTween.ShakePosition(camObject, new Vector3(0.5f, 0.5f, 0.0f), 1.0f);

        Hashtable punchHash = null;
        // Left rolls -20 and right +20 on z; any other attack type leaves punchHash null.
        switch(attackType) {
            case Boss_039_Attack_Type.Attack_Left:
                punchHash = iTween.Hash("z", -20.0f, "time", 5.0f, "oncomplete", "restartPositionLerp", "oncompletetarget", cam.ins.game.gameObject);
                break;
            case Boss_039_Attack_Type.Attack_Right:
                punchHash = iTween.Hash("z", 20, "time", 5.0f, "oncomplete", "restartPositionLerp", "oncompletetarget", cam.ins.game.gameObject);
                break;
        }

        iTween.PunchRotation(camObject, punchHash); 
    }

    public void activateTouchCollider(Boss_039_Attack_Type attackType) {
        // Re-arming starts the shared count from zero.
        currentTouchCount = 0;

        switch(attackType) {
            case Boss_039_Attack_Type.Attack_Left:
                emissiveManager.setupAttackEmissive(Boss_039_Attack_Type.Attack_Left);
                leftLegTouchbox.SetActive(true);
                UILeftAttackWarning.gameObject.SetActive(true);
                break;
            case Boss_039_Attack_Type.Attack_Right:
                emissiveManager.setupAttackEmissive(Boss_039_Attack_Type.Attack_Right);
                rightLegTouchbox.SetActive(true);
                UIRightAttackWarning.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// A touch counts toward cancelling and also sets the side's touch trigger.
    /// </summary>
    public void onPlayerTouchRightLeg() {
        incrementTouchCount();
        animator.SetTrigger("attack_right_touch");
    }

    public void onPlayerTouchLeftLeg() {
        incrementTouchCount();
        animator.SetTrigger("attack_left_touch");
    }

    void initAmber() {
        // The base dimension shows amber_base; every other dimension shows amber_parallel.
        if(player.ins.dimension.is_base_dimension()) {
            amber_base.SetActive(true);
            amber_parallel.SetActive(false);
        } else {
            amber_base.SetActive(false);
            amber_parallel.SetActive(true);
        }
    }

    private void incrementTouchCount() {
        currentTouchCount++;
        // Example: with attackCancelTouchCount 3, the third touch disarms both legs, resets the
        // count to 0 and sets cancel_attack.
        if(currentTouchCount >= attackCancelTouchCount) {
            MyDebug.Log("Cancelling Attack");
            emissiveManager.setupIdleEmissive();
            inactivateAllTouchBoxes();
            inactivateWarningUIs();
            currentTouchCount = 0;
            animator.SetTrigger("cancel_attack");
        }
    }

    private void inactivateAllTouchBoxes() {
        leftLegTouchbox.SetActive(false);
        rightLegTouchbox.SetActive(false);
    }
}
