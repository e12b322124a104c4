using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays a cutscene's cuts in order: the before-event, the line typed out at the cut's speed, the
/// after-event, then the next cut on a tap or when an event script calls PrintNextScript. After the
/// last cut it tells player_cutscene that the cutscene has finished.
/// </summary>
public class GarlicCutsceneController : MonoBehaviour
{
    const float CHARS_PER_SEC = 30f;

    public GarlicCutscene_Cutscene cutscene;
    // Carries the cutscene_event_0N script that the holders forward to.
    public GameObject cutsceneEventObject;
    public Text text_name;
    public Text text_script;
    public Image img_portrait;
    public Animator animator;

    private int index = -1;
    private bool waitKey;

    void Start()
    {
        cutscene_letterbox_controller letterbox = GetComponentInChildren<cutscene_letterbox_controller>(true);
        if (letterbox != null) letterbox.showLetterbox(1f);
        PrintNextScript();
    }

    void Update()
    {
        if (waitKey && Input.GetMouseButtonDown(0)) PrintNextScript();
    }

    /// <summary>
    /// Called while a line is still typing, it skips to the next cut.
    /// </summary>
    public void PrintNextScript()
    {
        waitKey = false;
        index++;
        if (index < cutscene.cuts.Count) StartCoroutine(IE_Print(cutscene.cuts[index], index));
        else Finish();
    }

    IEnumerator IE_Print(GarlicCutscene_Cut cut, int no)
    {
        if (cut.resume_animator) animator.speed = 1f;
        if (cut.eventBeforeScript != null) cut.eventBeforeScript.Invoke();
        text_name.text = cut.portraitName;
        img_portrait.sprite = cut.portraitSprite;
        string script = cut.script;
        for (float n = 0; n < script.Length; n += Time.deltaTime * CHARS_PER_SEC * cut.scriptSpeed)
        {
            text_script.text = script.Substring(0, (int)n);
            yield return null;
            if (index != no) yield break;
        }
        text_script.text = script;
        if (cut.eventAfterScript != null) cut.eventAfterScript.Invoke();
        // The after-event may already have moved on.
        if (index == no) waitKey = cut.printNextScriptCondition == GarlicNextScriptConditionType.AnyKeyDown;
    }

    void Finish()
    {
        cutscene_letterbox_controller letterbox = GetComponentInChildren<cutscene_letterbox_controller>(true);
        if (letterbox != null) letterbox.hideLetterbox(1f);
        GarlicCutsceneAudioPlayer audioPlayer = GetComponentInChildren<GarlicCutsceneAudioPlayer>(true);
        if (audioPlayer != null) audioPlayer.fadeOutAll();
        player.ins.cutscene.onCutsceneFinished();
    }
}
