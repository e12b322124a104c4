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
        JSONNode req = new JSONClass();
        req["userId"] = addon.ins.social.id;
        addon.ins.ralvaren.Post(0, "getXsollaPayLoad", req.ToString(), (status, body) =>
        {
            showing = status == 200 && JSONNode.Parse(body)["success"].AsBool;
            if (!showing) ui.ins.alert.alert("alert_iap_fail", true);
            else MyDebug.Log("xsolla: payment page " + JSONNode.Parse(body)["developerPayLoad"].Value);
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
