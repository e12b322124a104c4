/*
 * Fades a RawImage's alpha between 0 and 1 over a given time, keeping the RGB captured in Awake.
 * fadeOut or fadeIn set the starting alpha and arm the fade. Update then advances it each frame.
 * Once the elapsed time reaches fadeTime, Update snaps the image to the end alpha, disarms the
 * fade and runs the callback once. A new fade call replaces a running fade and its callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarlicUIImageFader : MonoBehaviour {
    enum FadeMode { FadeOut, FadeIn }
    FadeMode fadeMode;

    bool startFade = false;
    float fadeTime;
    float fadeTimeCount;

    System.Action onFadeFinished;

    RawImage uiImage;
    Color baseColor;

	// Use this for initialization
	void Awake () {
        uiImage = GetComponent<RawImage>();
        baseColor = uiImage.color;
	}

    public void fadeOut(float fadeTime, System.Action onFadeFinished)
    {
        uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, 1);
        startFade = true;
        this.fadeTime = fadeTime;
        fadeMode = FadeMode.FadeOut;
        fadeTimeCount = 0;
        this.onFadeFinished = onFadeFinished;
    }

    public void fadeIn(float fadeTime, System.Action onFadeFinished)
    {
        uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, 0);
        startFade = true;
        this.fadeTime = fadeTime;
        fadeMode = FadeMode.FadeIn;
        fadeTimeCount = 0;
        this.onFadeFinished = onFadeFinished;
    }
	
	// Update is called once per frame
	void Update () {
        if (startFade)
        {
            // With fadeTime 2 and fadeTimeCount 0.5, per is 0.25, giving alpha 0.75 when fading
            // out and 0.25 when fading in.
            float per = fadeTimeCount / fadeTime;
            float alphaValue = fadeMode == FadeMode.FadeOut ? 1 - per : per;
            alphaValue = Mathf.Clamp01(alphaValue);
            uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, alphaValue);
            fadeTimeCount += Time.deltaTime;
            if (fadeTimeCount >= fadeTime)
            {
                // The last step snaps to the exact end alpha, since the summed frame times rarely
                // land on fadeTime.
                alphaValue = fadeMode == FadeMode.FadeOut ? 0 : 1;
                uiImage.color = new Color(baseColor.r, baseColor.g, baseColor.b, alphaValue);
                startFade = false;
                fadeFinished();
            }
        }
	}

    void fadeFinished()
    {
        // The callback is cleared before its call, so each fade fires it at most once and a fade
        // it starts keeps its own.
        if (onFadeFinished != null)
        {
            System.Action finished = onFadeFinished;
            onFadeFinished = null;
            finished();
        }
    }
}
