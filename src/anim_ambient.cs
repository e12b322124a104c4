using UnityEngine;

/// <summary>
/// Day and night: the sky colour runs through colors (day, evening, night) once every CYCLE seconds
/// and is handed to Ambient_Controller. A lock holds one of them instead, blending into it over the
/// given time.
/// </summary>
public class anim_ambient : MonoBehaviour
{
    public enum LockState { none, day, evening, night }

    const float CYCLE = 600f;

    public Color[] colors = { new Color(0.55f, 0.8f, 1f), new Color(1f, 0.6f, 0.4f), new Color(0.1f, 0.12f, 0.3f) };

    private LockState lock_state;
    private float lock_time;
    private float time_now;
    private Color color_now;

    public void Set_LockState(LockState state, float time)
    {
        lock_state = state;
        lock_time = time;
    }

    void Update()
    {
        if (lock_state == LockState.none)
        {
            time_now = (time_now + Time.deltaTime / CYCLE) % 1f;
            float pos = time_now * colors.Length;
            int i = (int)pos;
            color_now = Color.Lerp(colors[i], colors[(i + 1) % colors.Length], pos - i);
        }
        else
        {
            Color target = colors[(int)lock_state - 1];
            color_now = lock_time > 0 ? Color.Lerp(color_now, target, Time.deltaTime / lock_time) : target;
        }
        Ambient_Controller.ins.color_sky = color_now;
    }
}
