using SimpleJSON_Ex;
using UnityEngine;

/// <summary>
/// The web-shop payment page (Xsolla) opened over the game; the game's server must first issue a
/// payment key for the account.
/// </summary>
public class addon_iap_xsolla_ralvaren : MonoBehaviour
{
    public static addon_iap_xsolla_ralvaren ins;

    public bool showing { get; private set; }

    void Awake()
    {
        ins = this;
    }

    public void Open()
    {
        addon.ins.ralvaren.Post(0, "getXsollaPayLoad", addon.ins.ralvaren.Request_User(addon.ins.social.id).ToString(), (status, body) =>
        {
            JSONNode res = status == 200 ? JSONNode.Parse(body) : null;
            showing = res != null && res["success"].AsBool;
            if (!showing) ui.ins.alert.alert("alert_iap_fail", true);
            else MyDebug.Log("xsolla: payment page " + res["developerPayLoad"].Value);
        });
    }

    /// <summary>
    /// Back closes the payment page.
    /// </summary>
    public void onBackKeyDown()
    {
        showing = false;
        MyDebug.Log("xsolla: payment page closed");
    }
}
