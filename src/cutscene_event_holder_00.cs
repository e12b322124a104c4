/*
 * Forwards calls to the cutscene_event_00 on the controller's cutsceneEventObject; event_02 and
 * event_03 only log.
 */
using UnityEngine;

public class cutscene_event_holder_00 : MonoBehaviour {
    public void event_01 () { cutscene_event_00 sc = getActualCutEventScript(); if ( sc != null ) sc.event_01(); }
    public void event_02 () { MyDebug.Log("Cutscene Event 02"); }
    public void event_03 () { MyDebug.Log("Cutscene Event 03"); }
    public void event_10 () { cutscene_event_00 sc = getActualCutEventScript(); if ( sc != null ) sc.event_10(); }

    /// <summary>
    /// Searches by the "CutsceneController" tag on every call. It yields null when the event object
    /// lacks the component, and callers then do nothing.
    /// </summary>
    private cutscene_event_00 getActualCutEventScript () {
        GarlicCutsceneController cutController = GameObject.FindGameObjectWithTag("CutsceneController").GetComponent<GarlicCutsceneController>();
        cutscene_event_00 outScript = cutController.cutsceneEventObject.GetComponent<cutscene_event_00>();
        return outScript;
    }
}
