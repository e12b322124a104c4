/*
 * Relays four scene callbacks to the cutscene_event_01 component on the tagged controller's
 * current event object. Each relay does nothing when that component is absent.
 */
using UnityEngine;

public class cutscene_event_holder_01 : MonoBehaviour {
    public void scene_05_after_script () { cutscene_event_01 sc = getActualCutEventScript(); if ( sc != null ) sc.scene_05_after_script(); }
    public void scene_11_before_script () { cutscene_event_01 sc = getActualCutEventScript(); if ( sc != null ) sc.scene_11_before_script(); }
    public void scene_15_after_script () { cutscene_event_01 sc = getActualCutEventScript(); if ( sc != null ) sc.scene_15_after_script(); }
    public void scene_17_before_script () { cutscene_event_01 sc = getActualCutEventScript(); if ( sc != null ) sc.scene_17_before_script(); }

    /// <summary>
    /// The lookup runs on every call, so it always targets whichever event object the controller
    /// holds at that moment.
    /// </summary>
    private cutscene_event_01 getActualCutEventScript () {
        GarlicCutsceneController cutController = GameObject.FindGameObjectWithTag("CutsceneController").GetComponent<GarlicCutsceneController>();
        cutscene_event_01 outScript = cutController.cutsceneEventObject.GetComponent<cutscene_event_01>();
        return outScript;
    }
}
