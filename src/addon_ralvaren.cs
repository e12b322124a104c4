using System;
using System.Collections;
using Ralvaren;
using SimpleJSON_Ex;
using UnityEngine;

/// <summary>
/// The game's server: cloud save and load of the player's save, coupons and notices.
/// </summary>
public class addon_ralvaren : MonoBehaviour
{
    RalvarenServer server;

    void Awake()
    {
        server = new RalvarenServer();
    }

    /// <summary>
    /// Sends a request to route; response gets the status (200 = ok) and the body a frame later,
    /// or after delay seconds.
    /// </summary>
    public void Post(int delay, string route, string json, Action<int, string> response)
    {
        StartCoroutine(IE_Post(delay, route, json, response));
    }

    IEnumerator IE_Post(int delay, string route, string json, Action<int, string> response)
    {
        if (delay > 0) yield return new WaitForSeconds(delay);
        else yield return null;
        var answer = server.Request(route, json);
        if (response != null) response(answer.status, answer.body);
    }

    public JSONNode Request_User(string userId)
    {
        JSONNode req = new JSONClass();
        req["userId"] = userId;
        return req;
    }

    public void Cloud_Save_Warn()
    {
        ui.ins.warning.Add("warning_cloud_save", "continue", "cancel", Cloud_Save);
    }

    /// <summary>
    /// Saves on the device, then uploads that save for this account.
    /// </summary>
    void Cloud_Save()
    {
        player.ins.Save();
        JSONNode req = Request_User(addon.ins.social.id);
        req["data"] = player.ins.json;
        Post(0, "save", req.ToString(), (status, body) => ui.ins.alert.alert(status == 200 ? "alert_cloud_save" : "alert_cloud_fail", true));
    }

    /// <summary>
    /// After a warning, replaces the save on this device by the cloud save of userId.
    /// </summary>
    public void Cloud_Load_Warn(string userId)
    {
        ui.ins.warning.Add("warning_cloud_load", "continue", "cancel", () =>
            Post(0, "load", Request_User(userId).ToString(), (status, body) =>
            {
                if (status != 200)
                {
                    ui.ins.alert.alert(status == 404 ? "alert_cloud_empty" : "alert_cloud_fail", true);
                    return;
                }
                ui.ins.window.CloseAll();
                player.ins.Load_Json(body);
                ui.ins.alert.alert("alert_cloud_load", true);
            }));
    }

    /// <summary>
    /// Redeems a coupon for this account; its rewards come by mail. With show_alert the result is
    /// told.
    /// </summary>
    public void Coupon_Request(string code, bool show_alert)
    {
        JSONNode req = Request_User(addon.ins.social.id);
        req["code"] = code;
        Post(0, "coupon", req.ToString(), (status, body) =>
        {
            if (status == 200)
            {
                JSONNode reward = JSONNode.Parse(body);
                foreach (string cur in reward.Keys)
                    player.ins.mail.Add(new CurNumPair(data.ins.currecny.Get_Dic(cur), reward[cur].AsInt), "mail_coupon".get_language(code));
                Refresher.UI.Invoke();
            }
            if (show_alert) ui.ins.alert.alert(status == 200 ? "alert_coupon_ok" : status == 409 ? "alert_coupon_used" : "alert_coupon_wrong", true);
        });
    }

    /// <summary>
    /// Fetches the notice tree; on_fail (may be null) gets the server's answer when there is none.
    /// </summary>
    public void Get_Notice(Action<JSONNode> on_ok, Action<string> on_fail)
    {
        Post(0, "notice", "{}", (status, body) =>
        {
            if (status == 200) on_ok(JSONNode.Parse(body));
            else if (on_fail != null) on_fail(body);
        });
    }
}
