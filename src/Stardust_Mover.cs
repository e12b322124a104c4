/*
 * Drives one pooled stardust. Instantiate places it at the pooled position at zero scale and
 * starts it. Each frame it grows along scale_curve over reach_max_size_time and drifts right and
 * down at a speed from speed_curve. Once it falls below y_destroy, it shrinks and returns itself
 * through Destroy. The trail's length scales with the sprite.
 */
using UnityEngine;
using System.Collections;

public class Stardust_Mover : SimplePool_element<Vector3> {

    public AnimationCurve scale_curve;
    public AnimationCurve speed_curve;

    public float max_speed = 0.1f;
    public float max_size = 0.1f;

    public float reach_max_speed_time = 3;
    public float reach_max_size_time = 1;

    public float y_destroy = 0;
    public SpriteRenderer sprite;
    public TrailRenderer trail;
    float trail_timeOrigin;

    float time = 0f;
    bool isActive = false;
    
	// Use this for initialization
	public override void Instantiate () {
        transform.position = Data;
        transform.localScale = Vector3.zero;
        time = 0;
        isActive = true;
	}

    void Awake()
    {
        // Captured once so trail time is always scaled from the prefab value, not from an already
        // shortened one.
        trail_timeOrigin = trail.time;
    }
	
	// Update is called once per frame
	void Update () {
        if(isActive)
        {
            time += Time.deltaTime;

            float percentage = time / reach_max_size_time;
            percentage = percentage > 1 ? 1 : percentage;

            set_scale(percentage);
            set_speed(percentage);
            check_to_destroy();

        }
	}

    void set_scale(float percentage)
    {
        float new_scale = scale_curve.Evaluate(percentage) * max_size;
        transform.localScale = new Vector3(new_scale, new_scale, new_scale);
        trail.time = scale_curve.Evaluate(percentage) * trail_timeOrigin;
    }

    void set_speed(float percentage)
    {
        // speed_curve is sampled at elapsed seconds rather than at the clamped fraction, so its
        // time axis is in seconds; the same amount raises x and lowers y, a 45 degree drift.
        float moveValue = speed_curve.Evaluate(time) * max_speed * Time.deltaTime;
        transform.position = new Vector3(transform.position.x + moveValue, transform.position.y - moveValue, transform.position.z);
    }

    void check_to_destroy()
    {
        if(transform.position.y < y_destroy)
        {
            StartCoroutine(IE_Destroy());
        }
    }

    IEnumerator IE_Destroy()
    {
        yield return null;
        float time_Destroy = 1;

        while (time_Destroy > 0)
        {
            yield return null;
            time_Destroy -= Time.deltaTime * 2;
            set_scale(time_Destroy);
        }

        Destroy();
        
    }
}
