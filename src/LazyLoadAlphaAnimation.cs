/*
 * Fades a CanvasGroup from fully transparent up to a target alpha over 0.3 seconds, then removes
 * itself. Attatch_Script adds the component and sets its canvas and target before Start runs, so
 * Start can zero the alpha. Disabling the object destroys the component mid-fade.
 */
using UnityEngine;

public class LazyLoadAlphaAnimation : MonoBehaviour
{
    float animate_time = 0.3f;

    float animate_time_count;
    float target_y;
    float target_alpha;

    CanvasGroup canvas;

    void init(CanvasGroup canvas, float target_alpha)
    {
        this.target_alpha = target_alpha;
        this.canvas = canvas;
    }
    public static void Attatch_Script(CanvasGroup canvas, float target_alpha)
    {
        var script = canvas.gameObject.AddComponent<LazyLoadAlphaAnimation>();
        script.init(canvas, target_alpha);
    }

    void Start()
    {
        canvas.alpha = 0;
    }

    private void OnDisable()
    {
        Destroy(this);
    }

    void Update()
    {
       
        // Lerp clamps per to 1, so at 0.15 s with a target of 0.8 the alpha is 0.4, and it never
        // overshoots the target.
        float per = animate_time_count / animate_time;
        float value = Mathf.Lerp(0, target_alpha, per);
        canvas.alpha = value;

        if (per >= 1)
        {
            canvas.alpha = target_alpha;
            DestroyImmediate(this);
        }

        animate_time_count += Time.deltaTime;
    }
}
