/*
 * Shows the popup for one fish. Open turns the panel on and sets the new and upgrade badges from
 * the popup state. It then fills the name, the level line, the localized description, the large
 * icon and a type label sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_popup_fish : MonoBehaviour
{
    public HyperText text_name;
    public HyperText text_lv;
    public HyperText text_info;
    public Image img_sprite;
    public Image img_type;

    public GameObject img_new;
    public GameObject img_up;

    public void Open(data_fish_element fish, ui_popup.State state, int lv)
    {
        gameObject.SetActive(true);

        img_new.SetActive(state == ui_popup.State.isNew);
        img_up.SetActive(state == ui_popup.State.isUp);

        // The badges are set before this check. A null fish therefore still shows the panel and
        // badges, but the texts and images left from the previous fish stay as they were.
        if(fish == null)
        {
            return;
        }

        text_name.text = stringFormat.get_language(fish.name);
        text_lv.text = string.Format("<quad class=\"lv\"> {0}", lv);
        text_info.text = stringFormat.get_language("info_" + fish.name);
        img_sprite.sprite = fish.icon_big;
        // The label sprite key is "text_" followed by the fish type's enum name.
        img_type.sprite = data.ins.sprite.dic["text_" + fish.type.ToString()];
    }
}
