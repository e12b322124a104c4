/*
 * Shows one currency's icon and its amount against its maximum, redrawn on each UI refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_junk_cell : MonoBehaviour {

    public Image img_icon;
    public Text text_num;
    public data_currency_element currency;

    player_currency_element _element;
    /// <summary>
    /// The player's entry is looked up by currency name on first use and cached, so it must first
    /// be read after player data has loaded.
    /// </summary>
    player_currency_element element
    {
        get
        {
            if(_element == null)
            {
                _element = player.ins.currency.Get_dic(currency.name);
            }
            return _element;
        }
    }

	void OnEnable ()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

	void Refresh_UI () {
        img_icon.sprite = currency.icon;
        // With num 5 and max 30 this shows "5 / 30", with the max part at size 12.
        text_num.text = string.Format("{0}<size=12> / {1}</size>", element.num, element.element.max);
	}
}
