using UnityEngine;

/// <summary>
/// Relays eight animation and timing events to the cutscene_event_06 on the controller's current
/// event object. Each wrapper calls the same-named method and does nothing when that component is
/// absent.
/// </summary>
public class cutscene_event_holder_06 : MonoBehaviour {
    public void laydown_to_idle () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.laydown_to_idle(); }
    public void wait_recovery () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.wait_recovery(); }
    public void babaam () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.babaam(); }
    public void babaam_to_smile () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.babaam_to_smile(); }
    public void smile_to_question () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.smile_to_question(); }
    public void idle_smile () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.idle_smile(); }
    public void idle_question () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.idle_question(); }
    public void smile_to_ahem () { cutscene_event_06 sc = getActualCutEventScript(); if ( sc != null ) sc.smile_to_ahem(); }

    /// <summary>
    /// The controller is found by its "CutsceneController" tag on every call, so the component is
    /// resolved at the moment of the call.
    /// </summary>
    private cutscene_event_06 getActualCutEventScript () {
        GarlicCutsceneController cutController = GameObject.FindGameObjectWithTag("CutsceneController").GetComponent<GarlicCutsceneController>();
        cutscene_event_06 outScript = cutController.cutsceneEventObject.GetComponent<cutscene_event_06>();
        return outScript;
    }
}
