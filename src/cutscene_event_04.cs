using UnityEngine;

/// <summary>
/// Scene script of cutscene 04 (the last boss); greeting and farewell give their animation 3 s
/// before the next line.
/// </summary>
public class cutscene_event_04 : MonoBehaviour {
    public GarlicCutsceneController cutsceneController;
    public Animator lastboss_animator;

    public void lastboss_hello () {
        lastboss_animator.SetTrigger("lastboss_hello");
        cutsceneController.Invoke("PrintNextScript", 3.0f);
    }

    public void lastboss_frightened () {
        lastboss_animator.SetTrigger("lastboss_frightened");
    }

    public void lastboss_bye () {
        lastboss_animator.SetTrigger("lastboss_bye");
        cutsceneController.Invoke("PrintNextScript", 3.0f);
    }
}
