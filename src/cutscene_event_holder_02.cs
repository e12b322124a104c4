/*
 * Relays scene_01_before_script to the cutscene_event_02 on the controller's event object.
 */
using UnityEngine;

public class cutscene_event_holder_02 : MonoBehaviour {
    public void scene_01_before_script () { cutscene_event_02 sc = getActualCutEventScript(); if ( sc != null ) sc.scene_01_before_script(); }

    /// <summary>
    /// Null when that object has no cutscene_event_02, which turns the call into a no-op.
    /// </summary>
    private cutscene_event_02 getActualCutEventScript () {
        GarlicCutsceneController cutController = GameObject.FindGameObjectWithTag("CutsceneController").GetComponent<GarlicCutsceneController>();
        cutscene_event_02 outScript = cutController.cutsceneEventObject.GetComponent<cutscene_event_02>();
        return outScript;
    }
}
