using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mastery of the mastery page: icon, name and level, or the rank that unlocks it; a tap opens
/// the mastery window.
/// </summary>
public class ui_bottom_page_mastery_cell : SimplePool_element<data_mastery_element>
{
    public Image img_icon;
    public Text text_name;
    public Text text_lv;
    public CanvasGroup canvasGroup;

    bool isOpened { get { return player.ins.character.base_rank >= Data.need_rank; } }

    public override void Instantiate()
    {
        img_icon.sprite = Data.icon;
        text_name.text = Data.name.get_language();
        if (isOpened)
            text_lv.text = string.Format("<green>LV</green> {0}/{1}", player.ins.mastery.dic[Data.name], Data.lv_max);
        else
            text_lv.text = stringFormat.get_quad("locked") + " " + stringFormat.need_rank(Data.need_rank, text_lv.fontSize);
        // Masteries still locked by rank are dimmed.
        canvasGroup.alpha = isOpened ? 1f : 0.25f;
    }

    public void OnClick()
    {
        if (!isOpened)
        {
            ui.ins.alert.alert("alert_mastery_notyet", true, Data.need_rank);
            return;
        }
        // The window is opened first: its Open only sets the mastery.
        ui.ins.window.Open("win_mastery").GetComponent<ui_win_mastery>().Open(Data);
    }
}
