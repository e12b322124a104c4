/*
 * Cell for one enhance entry, drawn when the pool hands it Data: icon, name, level, a percent
 * description, and either the upgrade cost or the rank needed to lift the level cap.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_dimension_cell : SimplePool_element<data_enhance_element>
{
    public Image img_icon;
    public Text text_title;
    public Text text_info;
    public Text text_lv;

    public ui_button button_upgrade;
    public Text text_upgrade;

    //data_instance
    public override void Instantiate()
    {
        Refresh_UI();
    }

    void Refresh_UI()
    {
        player_enhance_element element = player.ins.enhance.Get_element(Data);

        img_icon.sprite = Data.icon;
        text_title.text = stringFormat.get_language(Data.name);

        // Level 0 shows a locked icon instead of a number.
        if (element.lv > 0) { text_lv.text = string.Format("<quad class=\"lv\"> {0}",element.lv); }
        else { text_lv.text = "<quad class=\"locked\">"; }
        
        string path = string.Format("info_{0}", Data.name);
        // The formula factor is shown as a percent, so a factor of 0.05 is passed as 5.
        text_info.text = stringFormat.get_language(path, (Data.upgrade_manager ).buff_stat_formular.factor * 100f);

        if (element.lv < Data.upgrade_manager.lv_max_now)
        {
            button_upgrade.interactable = true;
            // Cost is computed for the current level and priced in the formula's own currency
            // type.
            text_upgrade.text = Data.upgrade_manager.upgrade_cost_formular.currency_type.toStringFormat(Data.upgrade_manager.upgrade_cost_formular.Calculate((int)element.lv), true);
        }
        else
        {
            button_upgrade.interactable = false;
            text_upgrade.text = string.Format("{0} {1}",
                stringFormat.get_quad("locked"),
                stringFormat.need_rank(Data.upgrade_manager.next_rank_needed, text_upgrade.fontSize));
        }
    }

    public void OnClick_Upgrade()
    {
        //①
        player.ins.enhance.Get_element(Data).Upgrade();

        //②
        Refresher.UI.Invoke();
    }
}
