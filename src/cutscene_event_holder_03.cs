using UnityEngine;

/// <summary>
/// Relays startCredit to cutscene_event_03.startCreditCutscene on the controller's event object.
/// The public name differs from the target method.
/// </summary>
public class cutscene_event_holder_03 : MonoBehaviour {
    public void startCredit () { cutscene_event_03 sc = getActualCutEventScript(); if ( sc != null ) sc.startCreditCutscene(); }

    private cutscene_event_03 getActualCutEventScript () {
        GarlicCutsceneController cutController = GameObject.FindGameObjectWithTag("CutsceneController").GetComponent<GarlicCutsceneController>();
        cutscene_event_03 outScript = cutController.cutsceneEventObject.GetComponent<cutscene_event_03>();
        return outScript;
    }
}
