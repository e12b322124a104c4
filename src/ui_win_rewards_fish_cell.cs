using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One fish slot in the collection. It is drawn as locked with its button disabled when the player
/// has no entry or a count of 0 or less; otherwise it shows the icon and the count as its level.
/// </summary>
public class ui_win_rewards_fish_cell : MonoBehaviour {

    data_fish_element fish;
    public Candlelight.UI.HyperText text_lv;
    public Image img_icon;
    public GameObject img_locked;

    public void Refresh(data_fish_element fish)
    {
        this.fish = fish;
        // The icon comes from the data table by the fish's name.
        img_icon.sprite = data.ins.fish.dic[fish.name].icon;
        if (!player.ins.fish.dic.ContainsKey(fish) || player.ins.fish.dic[fish] <= 0)
        {
            img_icon.gameObject.SetActive(false);
            img_locked.SetActive (true);
            GetComponent<ui_button>().interactable = false;
            text_lv.text = string.Empty;
        }
        else
        {
            img_icon.gameObject.SetActive(true);
            img_locked.SetActive (false);
            GetComponent<ui_button>().interactable = true;
            text_lv.text = string.Format("<quad class=\"lv\"> {0}", player.ins.fish.dic[fish]);
        }
    }

    public void OnClick()
    {
        // Reads the player's count directly; locked slots have their button disabled, so only fish
        // with an entry get here.
        ui.ins.popup.Add_Fish(fish, 
            ui_popup.State.none, player.ins.fish.dic[fish]
        );
    }
}
