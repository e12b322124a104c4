using UnityEngine;

/// <summary>
/// The device's game settings, kept in PlayerPrefs (all switches on by default).
/// </summary>
public class addon_setting : MonoBehaviour
{
    public static stringFormat.lang_type language = stringFormat.lang_type.en;

    /// <summary>
    /// The language's key in texts given per language, as "en".
    /// </summary>
    public static string lang_type_string { get { return language.ToString(); } }

    const string PREFIX = "setting_";

    void Awake()
    {
        // The game speaks the device's language.
        SystemLanguage l = Application.systemLanguage;
        language = l == SystemLanguage.Korean ? stringFormat.lang_type.kr : l == SystemLanguage.Japanese ? stringFormat.lang_type.jp
            : l == SystemLanguage.Chinese ? stringFormat.lang_type.cn : stringFormat.lang_type.en;
    }

    bool Is_On(string key) { return PlayerPrefs.GetInt(PREFIX + key, 1) == 1; }

    public bool fast_upgrade { get { return Is_On("fast_upgrade"); } }
    public bool item_effect { get { return Is_On("item_effect"); } }
    public bool damage { get { return Is_On("damage"); } }
    public bool skill_effect { get { return Is_On("skill_effect"); } }
    public bool sound_sonar { get { return Is_On("sound_sonar"); } }
    public bool vibration { get { return Is_On("vibration"); } }
    public int tip { get { return PlayerPrefs.GetInt(PREFIX + "tip", 1); } }

    /// <summary>
    /// Screen scale as a power of two: 0 full, -1 half.
    /// </summary>
    public int resolution { get { return PlayerPrefs.GetInt(PREFIX + "resolution", 0); } }

    /// <summary>
    /// The settings window's switches: key as above (fast_upgrade, tip, resolution …) and its value.
    /// </summary>
    public void Set(string key, int value)
    {
        PlayerPrefs.SetInt(PREFIX + key, value);
        PlayerPrefs.Save();
        Refresher.UI.Invoke();
    }

    public float Get_volume(sound.group_type group) { return PlayerPrefs.GetFloat(PREFIX + "volume_" + group, 1f); }

    public void Set_volume(sound.group_type group, float volume)
    {
        PlayerPrefs.SetFloat(PREFIX + "volume_" + group, volume);
        PlayerPrefs.Save();
        if (group == sound.group_type.bgm) sound.ins.bgm.volume = volume;
    }

    public void Vibrate_Play()
    {
        if (vibration) Handheld.Vibrate();
    }
}
