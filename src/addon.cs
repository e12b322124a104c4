using UnityEngine;

/// <summary>
/// The add-ons (store, ads, server, chat, settings …) as components of this one object.
/// </summary>
public class addon : MonoBehaviour
{
    public static addon ins;

    public addon_sendbird sendbird { get; private set; }
    public addon_url url { get; private set; }
    public addon_admob admob { get; private set; }
    public addon_gc gc { get; private set; }
    public addon_setting setting { get; private set; }
    public addon_social social { get; private set; }
    public addon_www www { get; private set; }
    public addon_ralvaren ralvaren { get; private set; }
    public addon_iap iap { get; private set; }
    public addon_ads ads { get; private set; }

    void Awake()
    {
        if (ins == null) ins = this;
        else { Destroy(this); return; }

        sendbird = GetComponent<addon_sendbird>();
        url = GetComponent<addon_url>();
        admob = GetComponent<addon_admob>();
        gc = GetComponent<addon_gc>();
        setting = GetComponent<addon_setting>();
        social = GetComponent<addon_social>();
        www = GetComponent<addon_www>();
        ralvaren = GetComponent<addon_ralvaren>();
        iap = GetComponent<addon_iap>();
        ads = GetComponent<addon_ads>();
    }

    /// <summary>
    /// Once the player has loaded: banner, push service, font of the language and the server's
    /// notices with their gifts.
    /// </summary>
    public void Initialize()
    {
        admob.Initialize();
        GetComponent<addon_igaworks>().Initialize();
        GetComponent<addon_fontchanger>().set_font(addon_setting.language);
        new addon_ralvaren_notice().Connect();
    }
}
