/*
 * Turns a button press into either one click or a stream of repeating hold events that speed up
 * the longer the button is held. Pointer down arms the timer, Update fires the hold event each
 * interval, and pointer up fires the click only if no hold event ran and the pointer was not
 * dragged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ui_button_hold_manager : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    public UnityEvent onPointerClick;
    public UnityEvent onPointerHold;


    bool down;
    int invoke_count;
    float tick_time_count;

    float Tick_Time = 0.7f;
    float Tick_Inertia_Factor = 0.5f;
    int Tick_Inertia_MaxStep = 4;
    int Tick_Inertia_Count_Tick = 3;

    private void Awake()
    {
        init();
    }

    private void OnEnable()
    {
        init();
    }

    void init()
    {
        down = false;
        invoke_count = 0;
        tick_time_count = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        invoke_count = 0;
        tick_time_count = 0;
        down = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        down = false;
        // invoke_count counts only real hold events, so while fast upgrade is off, a long press
        // still ends in a click.
        if (invoke_count == 0 && !eventData.dragging)
        {
            onPointerClick.Invoke();
        }
    }

    /// <summary>
    /// Public and not part of the pointer interfaces, so it must be wired up to be called; it stops
    /// any hold in progress.
    /// </summary>
    public void OnPointerCancel()
    {
        down = false;
        invoke_count = 0;
        tick_time_count = 0;
    }
    

    private void Update()
    {
        if (down)
        {
            // The interval halves every three hold events, down to a floor: counts 0 → 0.7 s, 1–3
            // → 0.35 s, 4–6 → 0.175 s, 7–9 → 0.0875 s, and 10 or more → 0.04375 s.
            float cur_time = Tick_Time * Mathf.Pow(Tick_Inertia_Factor, Mathf.Clamp(Mathf.Ceil(invoke_count / (float)Tick_Inertia_Count_Tick), 0, Tick_Inertia_MaxStep));
            tick_time_count += Time.deltaTime;
            if (tick_time_count > cur_time)
            {
                // With fast upgrade off, the alert repeats every 0.7 s and no hold event fires.
                if (!addon.ins.setting.fast_upgrade)
                {
                    ui.ins.alert.alert("alert_turn_fastupgrade_on", true);
                    tick_time_count = 0;
                }
                else
                {
                    onPointerHold.Invoke();
                    tick_time_count = 0;
                    invoke_count++;
                }

            }
        }
    }


}
