using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Language table lookups and the number and time formats shown on screen.
/// </summary>
public static class stringFormat
{
    public enum lang_type { en, kr, jp, cn }

    static Dictionary<string, string> _lang_json;
    static lang_type lang_loaded;

    /// <summary>
    /// Key → text of the current language, read from Resources/lang/&lt;language&gt; (English where that table is
    /// missing), reloaded when the language setting changes.
    /// </summary>
    public static Dictionary<string, string> lang_json
    {
        get
        {
            if (_lang_json == null || lang_loaded != addon_setting.language)
            {
                lang_loaded = addon_setting.language;
                TextAsset asset = Resources.Load<TextAsset>("lang/" + lang_loaded) ?? Resources.Load<TextAsset>("lang/en");
                _lang_json = JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text);
            }
            return _lang_json;
        }
    }

    /// <summary>
    /// The text of code with args put into its {0}, {1} … places; a code with no text shows as itself.
    /// </summary>
    public static string get_language(this string code, params object[] args)
    {
        string text;
        if (!lang_json.TryGetValue(code, out text)) return code;
        if (args == null || args.Length == 0) return text;
        return string.Format(text, args);
    }

    static readonly string[] units = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Below 1000 the whole number; above, three significant digits and a unit: 12345 → 12.3K,
    /// 4.5e6 → 4.5M, then K M B T aa ab … for each further thousand.
    /// </summary>
    public static string bigNum_toString(double num)
    {
        if (num < 1000) return Math.Floor(num).ToString();
        int unit = 0;
        while (num >= 1000) { num /= 1000; unit++; }
        string name = unit < units.Length ? units[unit] : string.Concat((char)('a' + (unit - units.Length) / 26), (char)('a' + (unit - units.Length) % 26));
        double f = num < 10 ? 100 : num < 100 ? 10 : 1;
        return (Math.Floor(num * f) / f).ToString("0.##") + name;
    }

    /// <summary>
    /// clock: 01:02:03; otherwise 1h 02m 03s, 2m 03s or 3s.
    /// </summary>
    public static string sec_toTime(this int sec, bool clock = false)
    {
        int h = sec / 3600, m = sec / 60 % 60, s = sec % 60;
        if (clock) return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
        if (h > 0) return string.Format("{0}h {1:00}m {2:00}s", h, m, s);
        if (m > 0) return string.Format("{0}m {1:00}s", m, s);
        return s + "s";
    }

    public static string sec_toTime(double sec) { return sec_toTime((int)sec); }

    public static string get_quad(string cls) { return string.Format("<quad class=\"{0}\">", cls); }

    /// <summary>
    /// The rank needed, a little smaller than the label it goes in.
    /// </summary>
    public static string need_rank(int rank, int fontSize)
    {
        return string.Format("<size={0}>{1}</size>", fontSize * 4 / 5, "need_rank".get_language(rank));
    }

    /// <summary>
    /// now/max, as 12/30; with warnFull it turns red once now reaches max.
    /// </summary>
    public static string compare_now_max(int now, int max, bool warnFull)
    {
        string text = now + "/" + max;
        return warnFull && now >= max ? "<color=red>" + text + "</color>" : text;
    }
}
