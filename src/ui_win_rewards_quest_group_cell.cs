/*
 * Fills one quest row from its quest data according to the quest's status, and opens a quest popup
 * when the row is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_rewards_quest_group_cell : SimplePool_element<data_quest_element>
{
    public Text ui_quest_name;
    public Button button;

    public Image img_line;
    public Image img_doing;
    public Image img_done;
    public override void Instantiate()
    {
        // A status outside these four cases leaves the name, button and images as a previous use
        // of this cell left them.
        switch (Data.currentStatus)
        {
            // Hidden quests show a placeholder name, cannot be clicked, and have no line or status
            // image.
            case data_quest_element.Status.Hidden:
                ui_quest_name.text = "???";
                button.interactable = false;
                
                img_line.gameObject.SetActive(false);
                img_doing.gameObject.SetActive(false);
                img_done.gameObject.SetActive(false);
                break;

            case data_quest_element.Status.Doing:
                ui_quest_name.text = stringFormat.get_language(Data.name);
                button.interactable = true;

                img_line.gameObject.SetActive(true);
                img_doing.gameObject.SetActive(true);
                img_done.gameObject.SetActive(false);
                break;

            // Completed shows the same images as Doing; only Done swaps the doing image for the
            // done image.
            case data_quest_element.Status.Completed:
                ui_quest_name.text = stringFormat.get_language(Data.name);
                button.interactable = true;

                img_line.gameObject.SetActive(true);
                img_doing.gameObject.SetActive(true);
                img_done.gameObject.SetActive(false);
                break;

            case data_quest_element.Status.Done:
                ui_quest_name.text = stringFormat.get_language(Data.name);
                button.interactable = true;

                img_line.gameObject.SetActive(true);
                img_doing.gameObject.SetActive(false);
                img_done.gameObject.SetActive(true);
                break;
        }
    }
    public void OnClick_quest()
    {
        // The popup is given this row's quest and the none state.
        ui.ins.popup.Add_Quest(Data, ui_popup.State.none);
    }
}
