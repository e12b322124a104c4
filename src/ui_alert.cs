using UnityEngine;
using Candlelight.UI;

/// <summary>
/// One line of text shown over the game for a while, then hidden; a new alert replaces the one
/// showing.
/// </summary>
public class ui_alert : MonoBehaviour
{
    public HyperText text_alert;
    public CanvasGroup canvasGroup;

    public float time_show = 2f;
    const float TIME_FADE = 0.3f;

    float time_left;
    bool fade;

    /// <summary>
    /// Shows the language text of code with args in its places; sfx plays the alert sound.
    /// </summary>
    public void alert(string code, bool sfx = true, params object[] args)
    {
        if (sfx) sound.ins.Play_Sfx("sfx_beep");
        Show(stringFormat.get_language(code, args), time_show, true);
    }

    /// <summary>
    /// Shows the text of code for the given seconds; without fade it appears and goes at once.
    /// </summary>
    public void alert(string code, float seconds, bool fade)
    {
        Show(stringFormat.get_language(code), seconds, fade);
    }

    void Show(string text, float seconds, bool fade)
    {
        gameObject.SetActive(true);
        text_alert.text = text;
        time_left = seconds;
        this.fade = fade;
        canvasGroup.alpha = 1f;
    }

    void Update()
    {
        time_left -= Time.deltaTime;
        if (time_left <= 0f) gameObject.SetActive(false);
        // With fade the text fades out over its last TIME_FADE seconds.
        else if (fade) canvasGroup.alpha = Mathf.Min(time_left, TIME_FADE) / TIME_FADE;
    }
}
