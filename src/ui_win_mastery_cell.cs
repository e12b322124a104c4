using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pool cell for one level of a mastery: its number, its info text, an optional tutorial button,
/// and dimmed styling until the player owns that level.
/// </summary>
public class ui_win_mastery_cell : SimplePool_element<ui_win_mastery.MasteryLvPair> {

    public Text text_lv;
    public Text text_info;
    public ui_button button_tutorial;
    public CanvasGroup canvasGroup;
    data_tutorial_element tutorial;

    public override void Instantiate()
    {
        // Level indices start at 0, so index 0 is shown as LV 1.
        text_lv.text = string.Format("<green>LV</green> <size=16>{0}</size>", Data.lv + 1);
        // The text key ends in the three-digit level index, so index 3 gives a key ending in _003.
        string key_lang = string.Format("info_{0}_{1:000}", Data.mastery.name, Data.lv);
        text_info.text = key_lang.get_language();

        tutorial = Data.mastery.Get_tutorial(Data.lv);
        if(tutorial != null)
        {
            button_tutorial.gameObject.SetActive(true);
        }
        else
        {
            button_tutorial.gameObject.SetActive(false);
        }

        Refresh_UI();
    }

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        Refresh_UI();
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Refresh_UI()
    {
        // Data is a struct, so the check is on its mastery rather than on Data itself.
        if (Data.mastery != null)
        {
            // With 2 levels owned, indices 0 and 1 are drawn at full alpha with an outline, and
            // index 2 and above are faded to 0.3.
            if (player.ins.mastery.dic[Data.mastery.name] <= Data.lv)
            {
                text_lv.GetComponent<Outline>().enabled = false;
                canvasGroup.alpha = 0.3f;
            }
            else
            {
                text_lv.GetComponent<Outline>().enabled = true;
                canvasGroup.alpha = 1f;
            }

        }
    }

    public void OnClick_tutorial()
    {
        // The button is hidden when there is no tutorial, so this check covers any click that gets
        // through anyway.
        if (tutorial != null)
        {
            ui.ins.popup.Add_tutorial(tutorial.name);
        }
    }

}
