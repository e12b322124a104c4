/*
 * Cell for one relic entry, drawn when the pool hands it Data; below the relic's required rank it
 * shows only that rank, otherwise level, description and collection progress toward the next
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_gem_cell : SimplePool_element<data_relic_element>
{
    //1
    public GameObject panel_active;
    public GameObject panel_disabled;

    //2
    public Image img_icon;
    public Image img_bar;

    public Text text_title;
    public Text text_info;
    public Text text_lv;
    public Text text_num;

    public Text text_needRank;

    //data_instance
    public override void Instantiate()
    {
        Refresh_UI();
    }

    void Refresh_UI()
    {
        // The player's base rank is compared with the relic's need_rank; an equal rank unlocks it.
        if (player.ins.character.base_rank >= Data.need_rank)
        {
            panel_active.SetActive(true);
            panel_disabled.SetActive(false);

            player_relic_element element = player.ins.relic.Get_element(Data);

            img_icon.sprite = Data.icon;
            text_title.text = stringFormat.get_language(Data.name);

            if (element.lv > 0) { text_lv.text = string.Format("<quad class=\"lv\"> {0}", element.lv); }
            else { text_lv.text = "<quad class=\"locked\">"; }

            string path = string.Format("info_{0}", Data.name);
            // stat_mult is shown as a percent, so 0.1 becomes 10.
            text_info.text = stringFormat.get_language(path, Data.stat_mult * 100f);

            // At or above lv_max the bar is full and reads Max instead of a count.
            if (element.lv >= Data.lv_max)
            {
                text_num.text = "Max";
                img_bar.fillAmount = 1f;
            }
            else
            {
                int need = Data.Get_needNum((int)element.lv);

                text_num.text = string.Format("{0}/{1}", stringFormat.bigNum_toString((int)element.num), stringFormat.bigNum_toString(need));
                // Progress is the owned count over the count needed for the current level, clamped
                // to 0..1: 3 of 4 fills 0.75, and a surplus still shows a full bar.
                img_bar.fillAmount = Mathf.Clamp01((int)element.num / ((float)need));
            }
        }
        else
        {
            panel_active.SetActive(false);
            panel_disabled.SetActive(true);

            text_needRank.text = stringFormat.need_rank((int)Data.need_rank, text_needRank.fontSize);
        }
    }
}
