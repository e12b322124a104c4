using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mail: its reward and text, and the button that takes the reward.
/// </summary>
public class ui_win_rewards_mail_cell : SimplePool_element<player_mail_element>
{
    public Image img_icon;
    public Text text_reward;
    public Text text_info;

    public override void Instantiate()
    {
        img_icon.sprite = Data.reward.currency.icon;
        text_reward.text = Data.reward.toStringFormat(false);
        text_info.text = Data.text.get_language();
    }

    public void OnClick_Receive()
    {
        player.ins.mail.Receive(Data, img_icon.transform.position);
    }
}
