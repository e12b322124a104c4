/*
 * Holds the serializable data for a cutscene. Each cut has a localisation key for its text, a
 * portrait, a print speed, a condition for moving on and two event hooks. A cutscene asset groups
 * its numbered, ordered list of cuts with a JSON text asset.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

[System.Serializable]
public class GarlicCutscene_Cut {
    public int cutIndex;
    /// <summary>
    /// Not stored: each read passes script_code to stringFormat.get_language, so the text is looked
    /// up again on every access.
    /// </summary>
    public string script {
        get {
            return stringFormat.get_language(script_code);
        }
    }

    public string script_code;

    [Space(5)]
    public string portraitName;
    public Sprite portraitSprite;

    [Space(5)]
    public float scriptSpeed;

    public GarlicNextScriptConditionType printNextScriptCondition;

    public bool resume_animator;
    [Space(5)]
    public UnityEvent eventBeforeScript;
    public UnityEvent eventAfterScript;

    /// <summary>
    /// Defaults: an index of -1 marks an unassigned cut, the speed is 1.0, and the script advances
    /// on any key press.
    /// </summary>
    public GarlicCutscene_Cut () {
        cutIndex = -1;
        script_code = string.Empty;
        portraitName = string.Empty;
        printNextScriptCondition = GarlicNextScriptConditionType.AnyKeyDown;
        eventBeforeScript = null;
        eventAfterScript = null;

        scriptSpeed = 1.0f;
    }
}

[System.Serializable]
public class GarlicCutscene_Cutscene : ScriptableObject {
    public TextAsset cutsceneJSONAsset;
    public int cutscene_number;
    public List<GarlicCutscene_Cut> cuts;
}
