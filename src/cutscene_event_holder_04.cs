using UnityEngine;

/// <summary>
/// Relays the boss hello, frightened and bye events to the cutscene_event_04 on the controller's
/// current event object.
/// </summary>
public class cutscene_event_holder_04 : MonoBehaviour {
public void lastboss_hello () { cutscene_event_04 sc = getActualCutEventScript(); if ( sc != null ) sc.lastboss_hello(); }
public void lastboss_frightened () { cutscene_event_04 sc = getActualCutEventScript(); if ( sc != null ) sc.lastboss_frightened(); }
public void lastboss_bye () { cutscene_event_04 sc = getActualCutEventScript(); if ( sc != null ) sc.lastboss_bye(); }

    /// <summary>
    /// Each call finds the controller by tag again; a missing cutscene_event_04 makes the relay do
    /// nothing.
    /// </summary>
    private cutscene_event_04 getActualCutEventScript () {
        GarlicCutsceneController cutController = GameObject.FindGameObjectWithTag("CutsceneController").GetComponent<GarlicCutsceneController>();
        cutscene_event_04 outScript = cutController.cutsceneEventObject.GetComponent<cutscene_event_04>();
        return outScript;
    }
}
