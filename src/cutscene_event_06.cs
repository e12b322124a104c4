/*
 * Scripted actions for another boss cutscene, called through cutscene_event_holder_06. Most
 * methods only fire an animator trigger. laydown_to_idle, wait_recovery and babaam also advance
 * the dialogue through a delayed PrintNextScript, and babaam eases the camera onto Cam_Zoom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cutscene_event_06 : MonoBehaviour {
    public GarlicCutsceneController cutsceneController;
    public GarlicCutsceneAudioPlayer cutsceneAudioPlayer;
    public Animator lastboss_animator;

    public GameObject main_camera;
    public Transform Cam_Zoom;
     Vector3 cam_initial_pos;
     Quaternion cam_initial_rot;

    /// <summary>
    /// Records the camera pose at Start, before any tween here moves it.
    /// </summary>
    void Start () {
        cam_initial_pos = main_camera.transform.position;
        cam_initial_rot = main_camera.transform.rotation;
    }

    public void laydown_to_idle () {
        lastboss_animator.SetTrigger("laydown_to_idle");
        cutsceneController.Invoke("PrintNextScript", 2f);
    }

    public void wait_recovery()
    {
        cutsceneController.Invoke("PrintNextScript", 2f);
    }


    public void babaam () {
        StartCoroutine(babaam_coroutine());
    }

    /// <summary>
    /// The position and rotation tweens run side by side with the same one-second ease. The next
    /// script prints 3 s after the call, which is 2 s after the camera arrives. The body finishes
    /// within one frame.
    /// </summary>
    IEnumerator babaam_coroutine () {
        Hashtable main_camera_move_hash = iTween.Hash(
            "position", Cam_Zoom.position,
            "easetype", iTween.EaseType.easeInOutQuad,
            "time", 1f
        );

        Hashtable main_camera_rotation_hash = iTween.Hash(
            "rotation", Cam_Zoom.eulerAngles,
            "easetype", iTween.EaseType.easeInOutQuad,
            "time", 1f
        );

        iTween.MoveTo(main_camera, main_camera_move_hash);
        iTween.RotateTo(main_camera, main_camera_rotation_hash);

        lastboss_animator.SetTrigger("babaam");

        cutsceneController.Invoke("PrintNextScript", 3.0f);

        yield break;
    }

    public void babaam_to_smile () {
        lastboss_animator.SetTrigger("babaam_to_smile");
    }

    public void smile_to_question () {
        lastboss_animator.SetTrigger("smile_to_question");
    }

    public void idle_smile () {
        lastboss_animator.SetTrigger("idle_smile");
    }

    public void idle_question () {
        lastboss_animator.SetTrigger("idle_question");
    }

    public void smile_to_ahem () {
        lastboss_animator.SetTrigger("smile_to_ahem");
    }
}
