/*
 * Pool cell that draws one skin. The icon is looked up from data by type and name, a marker shows
 * when this is the player's selected skin for its type, and rank icons are shown. An unowned skin
 * is dimmed. A click opens the skin popup with no buy state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_win_skin_cell : SimplePool_element<data_skin_element>
{
    public Image img_icon;
    public GameObject img_selected;
    public CanvasGroup canvasGroup;
    public Image[] icon_rank;
	
    public override void Instantiate(){
        Refresh();
    }

    void Refresh(){

        bool own = player.ins.skin.dic[Data.type].Contains(Data);
        img_icon.sprite = data.ins.skin.dic[Data.type][Data.name].icon;
        img_selected.SetActive(player.ins.skin.selected[Data.type] == Data);
        int cur_rank = player.ins.skin.Get_Rank(Data);
        for (int i = icon_rank.Length, j = 0; j < i; j++)
        {
            Color color = Color.white;
            // Icons past rank_max are hidden. The rest are solid up to the owned rank and faint
            // otherwise. For example, with rank_max 2 and owned rank 1, icons 0 and 1 are solid,
            // icon 2 is faint and higher icons are hidden.
            if(j <= Data.rank_max)
            {
                icon_rank[j].gameObject.SetActive(true);
                if (own)
                {
                    if(j <= cur_rank)
                    {
                        color.a = 1;
                    }
                    else
                    {
                        color.a = 0.25f;
                    }
                }
                else
                {
                    color.a = 0.25f;
                }
                icon_rank[j].color = color;
            }
            else
            {
                icon_rank[j].gameObject.SetActive(false);
            }
        }
        // An unowned skin's whole cell fades to 0.25, on top of its already faint rank icons.
        if (own)
        {
            canvasGroup.alpha = 1;
        }else{
            canvasGroup.alpha = 0.25f;
        }
    }

    public void OnClick(){
        ui.ins.popup.Add_Skin(Data, ui_popup_skin.State.none);
    }
}
