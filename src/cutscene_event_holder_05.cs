using UnityEngine;

/// <summary>
/// Relays the heart explosion and boss animation events to the cutscene_event_05 on the
/// controller's current event object.
/// </summary>
public class cutscene_event_holder_05 : MonoBehaviour {
/// <summary>
/// The coroutine starts on the event object, not on this holder, so it depends on that object
/// staying active.
/// </summary>
public void heart_begin_explosion () { cutscene_event_05 sc = getActualCutEventScript(); if ( sc != null ) sc.begin_heart_explode_coroutine(); }
public void lastboss_hello () { cutscene_event_05 sc = getActualCutEventScript(); if ( sc != null ) sc.lastboss_hello(); }
public void lastboss_idle () { cutscene_event_05 sc = getActualCutEventScript(); if ( sc != null ) sc.lastboss_idle(); }
public void lastboss_idle_angry () { cutscene_event_05 sc = getActualCutEventScript(); if ( sc != null ) sc.lastboss_idle_angry(); }
public void lastboss_bye () { cutscene_event_05 sc = getActualCutEventScript(); if ( sc != null ) sc.lastboss_bye(); }

    /// <summary>
    /// A fresh tag search on every call; a null result makes the relay skip.
    /// </summary>
    private cutscene_event_05 getActualCutEventScript () {
        GarlicCutsceneController cutController = GameObject.FindGameObjectWithTag("CutsceneController").GetComponent<GarlicCutsceneController>();
        cutscene_event_05 outScript = cutController.cutsceneEventObject.GetComponent<cutscene_event_05>();
        return outScript;
    }
}
