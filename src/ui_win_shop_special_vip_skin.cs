/*
 * Presents the next daily-login reward skin, chosen from the configured skins the player lacks as
 * the one needing the fewest days. When none remain, the panel and line are hidden. Otherwise the
 * window shows the completed day count, the skin icon, and either an owned marker or the days
 * still needed. A click claims the skin once enough days are reached and it isn't owned, and
 * otherwise opens an info popup.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_shop_special_vip_skin : MonoBehaviour
{
    [System.Serializable]
    public class vip_skin{
        public int need_days;
        public data_skin_element skin;
    }

    public GameObject panel;
    public Text text_needDate;
    public Text text_daily_done;
    public Button button;
    public Image img_line;
    public Image img_skin;
    public List<vip_skin> skins;
    public GameObject obj_own;
    public GameObject obj_need;
    vip_skin skin_target;

    void OnEnable()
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
    public void Refresh_UI()
    {
        // For example, with skins needing 3, 7 and 14 days and the 3-day one owned, the 7-day skin
        // is picked. If every skin is owned, FirstOrDefault gives null.
        skin_target = skins.Where(skin => !player.ins.skin.dic[skin.skin.type].Contains(skin.skin)).OrderBy(skin => skin.need_days).FirstOrDefault();
        if (skin_target == null)
        {
            panel.SetActive(false);
            img_line.gameObject.SetActive(false);
        }
        else
        {
            panel.SetActive(true);
            img_line.gameObject.SetActive(true);
            text_daily_done.text = stringFormat.get_language("win_shop_special_daily_done", player.ins.www.daily_date_num);
            img_skin.sprite = skin_target.skin.icon;
            if (player.ins.skin.list.Contains(skin_target.skin))
            {
                obj_own.SetActive(true);
                obj_need.SetActive(false);
            }
            else
            {
                obj_own.SetActive(false);
                // Meeting the required day count exactly counts as reached, which matches the
                // claim condition in Click.
                if(skin_target.need_days > player.ins.www.daily_date_num)
                {
                    obj_need.SetActive(true);
                    text_needDate.text = string.Format("{0}<size=12><green>Day</green></size>",skin_target.need_days);
                }
                else
                {
                    obj_need.SetActive(false);
                }
            }
        }
    }
    public void Click()
    {
        if (skin_target == null)
        {
            return;
        }
        // A claim needs enough logged days and the skin not yet in the list. The button's position
        // is passed to Add.
        if(skin_target.need_days <= player.ins.www.daily_date_num && !player.ins.skin.list.Contains(skin_target.skin))
        {
            player.ins.skin.Add(skin_target.skin, button.transform.position, false);
            // The refresh event reruns Refresh_UI, which then selects the next unowned skin.
            Refresher.UI.Invoke();
        }
        else
        {
            ui.ins.popup.Add_Skin(skin_target.skin, ui_popup_skin.State.none);
        }
    }
}
