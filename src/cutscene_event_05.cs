/*
 * Scripted actions for one cutscene, reached through cutscene_event_holder_05. The heart sequence
 * builds up camera shake and flashes, swaps the intact object for its breakable version, sets off
 * the explosion and particles, moves the core to core_to, and then advances the cutscene. The boss
 * methods fire animator triggers, and hello and bye also advance the dialogue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cutscene_event_05 : MonoBehaviour {
    public GarlicCutsceneController cutsceneController;
    public GarlicCutsceneAudioPlayer cutsceneAudioPlayer;
    public GarlicScreenFlasher screenFlasher;
    public Explosion_Manager explosion_manager;
    public Animator lastboss_animator;

    public GameObject main_camera;

    public GameObject obj_default;
    public GameObject obj_breakable;

    public GameObject core_object;

    public GameObject burst_particle;
    public GameObject dust_particle;

    public Transform core_to;

    public void begin_heart_explode_coroutine () {
        StartCoroutine(heart_explode_coroutine());
    }

    /// <summary>
    /// Timeline from the start, in seconds: earthquake at 0, flashes at 1.0, 2.0 and 2.3, explosion
    /// sound at 2.5, final flash and break at 2.6, core move at 3.6, and the next script at 7.6,
    /// when the 4-second move ends.
    /// </summary>
    IEnumerator heart_explode_coroutine () {
        GarlicLoopingShake shaker = GarlicLoopingShake.AttatchScript(main_camera);
        cutsceneAudioPlayer.Play("earthquake");
        yield return new WaitForSeconds(1.0f);
        screenFlasher.Flash(0.1f);

        shaker.shakeAmount = 0.2f;

        yield return new WaitForSeconds(1.0f);
        screenFlasher.Flash(0.1f);

        shaker.shakeAmount = 0.3f;

        yield return new WaitForSeconds(0.3f);
        screenFlasher.Flash(0.1f);

        yield return new WaitForSeconds(0.2f);
        cutsceneAudioPlayer.Play("explosion");
        yield return new WaitForSeconds(0.1f);
        screenFlasher.Flash(0.1f);

        // The looping shake is detached before iTween applies a 2-second shake of 0.3 on each
        // axis.
        GarlicLoopingShake.DetatchScript(main_camera);

        iTween.ShakePosition(main_camera, Vector3.one * 0.3f, 2f);

        obj_default.SetActive(false);
        obj_breakable.SetActive(true);

        explosion_manager.explode();
        burst_particle.SetActive(true);
        dust_particle.SetActive(true);

        yield return new WaitForSeconds(1.0f);

        Hashtable core_move_hash = iTween.Hash("position", core_to.position, "easetype", iTween.EaseType.easeInOutQuad, "time", 4f);
        iTween.MoveTo(core_object, core_move_hash);

        yield return new WaitForSeconds(4f);

        cutsceneController.PrintNextScript();
    }

    public void lastboss_hello() {
        lastboss_animator.SetTrigger("lastboss_hello");
        // Invoke finds PrintNextScript by name on the controller, so renaming that method breaks
        // this call only at runtime.
        cutsceneController.Invoke("PrintNextScript", 3.0f);
    }

    public void lastboss_idle() {
        lastboss_animator.SetTrigger("lastboss_idle");
    }

    public void lastboss_idle_angry() {
        lastboss_animator.SetTrigger("lastboss_idle_angry");
    }

    public void lastboss_bye() {
        lastboss_animator.SetTrigger("lastboss_bye");
        cutsceneController.Invoke("PrintNextScript", 3.0f);
    }
}
