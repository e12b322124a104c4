using System.Collections.Generic;
using UnityEngine;
using SimpleJSON_Ex;

/// <summary>
/// Mailbox of currency rewards, saved as json["mail"][{reward{cur, num}, text}].
/// </summary>
public class player_mail : MonoBehaviour
{
    public List<player_mail_element> list { get; private set; }

    private void Awake()
    {
        Refresher.Save.AddListener(Save);
        Refresher.Load.AddListener(Load);
    }

    public void Load()
    {
        list = new List<player_mail_element>();
        JSONNode mails = player.ins.json["mail"];
        for (int i = 0; i < mails.Count; i++)
            list.Add(new player_mail_element(new CurNumPair(data.ins.currecny.Get_Dic(mails[i]["reward"]["cur"].Value), mails[i]["reward"]["num"].AsDouble), mails[i]["text"].Value));
    }

    public void Save()
    {
        JSONArray mails = new JSONArray();
        foreach (player_mail_element mail in list) mails.Add(mail.toJson());
        player.ins.json["mail"] = mails;
    }

    public void Add(CurNumPair reward, string text)
    {
        list.Add(new player_mail_element(reward, text));
    }

    /// <summary>
    /// Moves the reward into the wallet and drops the mail; a reward that does not fit stays.
    /// </summary>
    public void Receive(player_mail_element mail, Vector3 effect_pos)
    {
        if (!player.ins.currency.Can_Add(mail.reward))
        {
            ui.ins.alert.alert("alert_max", true);
            return;
        }
        player.ins.currency.Add(mail.reward, effect_pos, false);
        list.Remove(mail);
        player.ins.Save();
        Refresher.UI.Invoke();
    }
}
