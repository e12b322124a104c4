/*
 * Shows one blocked user's nickname in blue, and removes that user from the block list once the
 * player confirms a warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_sendbird_block_cell : MonoBehaviour
{
    public Text text_message;
    public GameObject button_ban;

    string id;
    string nickname;

    string text;

    public void Refresh(string id, string nickname)
    {
        this.id = id;
        this.nickname = nickname;

        text_message.text = string.Format("<blue>{0}</blue>", nickname);
    }

    public void Click_UnBan()
    {
        // 경고창 후 차단
        ui.ins.warning.Add("warning_sendbird_ban_cancel", "continue", "cancel", () =>
        {
            // Runs only when the warning is confirmed; the nickname is passed to the warning as
            // its extra argument.
            addon.ins.sendbird.Remove_Ban(id);
        },
        nickname);
    }
}
