/*
 * Passes the attached Slider's current value to the settings as the volume for the chosen sound
 * group, fetching the Slider lazily on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_setting_volume : MonoBehaviour {

    Slider _mySlider;
    public sound.group_type group;
    public Slider mySlider { get { if (_mySlider == null) { _mySlider = GetComponent<Slider>(); } return _mySlider; } }

    public void Change_volume() {
        addon.ins.setting.Set_volume(group, mySlider.value);
    }
}
