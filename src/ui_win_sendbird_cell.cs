/*
 * Shows one chat message and offers a block button for messages from other identified users, with
 * a confirmation step before the block takes effect.
 */
using UnityEngine;
using UnityEngine.UI;


public class ui_win_sendbird_cell : MonoBehaviour
{
    public Text text_message;
    public GameObject button_ban;

    string id;
    string nickname;

    string text;


    public void Refresh(string text, string id, string nickname)
    {
        this.text = text;
        this.id = id;
        this.nickname = nickname;

        text_message.text = text;

        // Messages with no id, or with the local user's own id, get no block button.
        button_ban.SetActive((!string.IsNullOrEmpty(id)) && id != addon.ins.sendbird.id);
    }

    public void Click_Ban()
    {
        // These checks repeat the button's visibility rule, so a click never blocks an empty id or
        // the local user.
        if (string.IsNullOrEmpty(id))
            return;

        if (id == addon.ins.sendbird.id)
            return;


        // 경고창 후 차단
        ui.ins.warning.Add("warning_sendbird_ban", "continue", "cancel", () =>
        {
            // The block is added only when the warning is confirmed.
            addon.ins.sendbird.Add_Ban(id, nickname);
        },
        nickname);

    }
}
