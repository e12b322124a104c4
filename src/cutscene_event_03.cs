using UnityEngine;

/// <summary>
/// Scene script of cutscene 03: rolls the credits, then moves on to the next line.
/// </summary>
public class cutscene_event_03 : MonoBehaviour {
    public GarlicCutsceneController cutsceneController;
    public Animator credit_animator;
    public float credit_time = 10f;

    public void startCreditCutscene () {
        credit_animator.SetTrigger("start_credit");
        cutsceneController.Invoke("PrintNextScript", credit_time);
    }
}
