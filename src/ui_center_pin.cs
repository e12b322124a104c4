/*
 * Lets the player pick a level pin within the rank's level range by dragging a slider or, on a
 * double tap, typing it. The chosen level lives in _lv and is clamped to the slider range only
 * when read. LateUpdate writes it back to the slider and label every frame, so the slider shows lv
 * rather than its own value, and editing is allowed only in idle, sleep and sleepToIdle states.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_center_pin : MonoBehaviour
{
    public Slider slider_pin;
    public Text text_lv;

    private int _lv;
    public int lv
    {
        // E.g. range 10 to 50 with _lv 70 reads as 50; the stored value is kept, so a wider range
        // later can reveal it.
        get { return (int)Mathf.Clamp(_lv, slider_pin.minValue, slider_pin.maxValue); }
        private set { _lv = value;  }
    }

    public InputField input_lv;

    private float time_touched;

    private bool dragging;

    public bool isInteractable
    {
        get { return game.ins.state_now == game.state.idle || game.ins.state_now == game.state.sleep || game.ins.state_now == game.state.sleepToIdle; }
    }

    private void Awake()
    {
        Refresher.UI.AddListener(Refresh_UI);
        Refresher.Initiate.AddListener(Refresh_Init);
    }

    private void Refresh_Init()
    {
        // On initiate the pin resets to the top level of the rank.
        lv = data.ins.setting.Get_lvMax((int)player.ins.character.rank);
    }

    private void Refresh_UI()
    {
        // Below one level of this mastery the whole control is hidden and nothing else is
        // refreshed.
        if ((int)player.ins.mastery.dic["mastery_chargepin"] < 1) //무시
        {
            slider_pin.gameObject.SetActive(false);
            return;
        }
        else
            slider_pin.gameObject.SetActive(true);
        slider_pin.interactable = isInteractable;
        input_lv.enabled = isInteractable;

        slider_pin.maxValue = data.ins.setting.Get_lvMax((int)player.ins.character.rank);
        slider_pin.minValue = data.ins.setting.Get_lvMin((int)player.ins.character.rank);
    }

    private void Update()
    {
        if (time_touched > 0)
            time_touched -= Time.deltaTime;
    }

    private void LateUpdate()
    {
        slider_pin.value = lv;
        text_lv.text = lv.ToString();
    }

    public void Click_Test()
    {
        // A second tap within 0.2 seconds of the first opens the input field seeded with the
        // slider value; a single tap only starts the window, which Update counts down.
        if (time_touched > 0)
        {
            if (isInteractable)
            {
                input_lv.text = slider_pin.value.ToString();
                input_lv.Select();
                input_lv.ActivateInputField();
            }
        }
        else
        {
            time_touched = 0.2f;
        }
    }

    public void Input_finished()
    {
        int parsed;
        // Text that does not parse leaves the level unchanged; out-of-range numbers are stored and
        // clamped when read.
        if (int.TryParse(input_lv.text, out parsed))
            lv = parsed;
    }

    public void Pointer_Down()
    {
        dragging = true;
    }

    public void Pointer_Up()
    {
        dragging = false;
    }

    public void Slider_Changed()
    {
        // Only changes made while the pointer is held are taken as the new level.
        if (dragging)
            lv = (int)slider_pin.value;
    }
}
