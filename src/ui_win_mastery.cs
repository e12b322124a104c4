/*
 * Detail window for one mastery: icon, name, level or lock, then either a list of every level or a
 * single info text, and the price of the next upgrade. Open sets the mastery and draws; until then
 * refreshes do nothing. The player's level for the mastery drives both the lock and the next
 * price. An upgrade asks for confirmation first, and only the confirmed callback adds the level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_win_mastery : ui_win_base {

    /// <summary>
    /// Pairs the mastery with one level index so each pooled cell knows which level it shows.
    /// </summary>
    public struct MasteryLvPair
    {
        public MasteryLvPair(data_mastery_element mastery, int lv)
        {
            this.mastery = mastery;
            this.lv = lv;
        }
        public data_mastery_element mastery;
        public int lv;
    }

    data_mastery_element mastery;
    /// <summary>
    /// The pool is created on first use, after the prefab and parent fields are set.
    /// </summary>
    SimplePool<MasteryLvPair> pool
    {
        get
        {
            if (_pool == null)
            {
                _pool = new SimplePool<MasteryLvPair>(pool_prefab, pool_parent, false);
            }
            return _pool;
        }
    }
    SimplePool<MasteryLvPair> _pool;


    public GameObject pool_prefab;
    public Transform pool_parent;
    public Image img_icon;
    public Image img_lvLock;
    public Text text_name;
    public Text text_lv;
    public Text text_price;
    public Text text_info;
    public Transform panel_ScrollList;
    public ui_button button_upgrade;


    public void Open( data_mastery_element mastery )
    {
        this.mastery = mastery;
        Refresh_UI();
    }



    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        // Does nothing until Open has set a mastery.
        Refresh_UI();
    }

    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    public void Refresh_UI()
    {
        if (mastery == null)
        {
            return;
        }

        img_icon.sprite = mastery.icon;
        text_name.text = mastery.name.get_language();

        // Number of levels bought; 0 means the mastery is still locked.
        int lv = player.ins.mastery.dic[mastery.name];

        if (lv > 0)
        {
            img_lvLock.gameObject.SetActive(false);
            text_lv.gameObject.SetActive(true);
            text_lv.text = string.Format("<green>LV</green> <size=20>{0}</size>", lv);
        }
        else
        {
            img_lvLock.gameObject.SetActive(true);
            text_lv.gameObject.SetActive(false);
        }

        if (mastery.isSeriesLevel)
        {
            panel_ScrollList.gameObject.SetActive(true);
            text_info.gameObject.SetActive(false);

            // One pair per level index, so 5 levels give indices 0 to 4.
            List<MasteryLvPair> pairs = new List<MasteryLvPair>();
            for(int i = 0, max = mastery.levels.Length; i < max; i++)
            {
                pairs.Add(new MasteryLvPair(mastery, i));
            }
             
            pool.Use_withList( pairs );
        }
        else
        {
            panel_ScrollList.gameObject.SetActive(false);
            text_info.gameObject.SetActive(true);
            text_info.text = ("info_" + mastery.name).get_language();
        }

        // lv also indexes the next level to buy: at lv 2 of 5 the price of levels[2] is shown, and
        // at lv 5 the button is hidden.
        if (lv < mastery.levels.Length)
        {
            button_upgrade.gameObject.SetActive(true);
            text_price.text = mastery.levels[lv].price.ToString();
        }
        else
        {
            // final lv
            button_upgrade.gameObject.SetActive(false);
        }
    }


    public void OnClick_upgrade()
    {
        // The price is read from the current level when clicked; Add runs only if the player
        // confirms.
        ui.ins.warning.Add("warning_mastery", "continue", "cancel",
            () =>
            {
                player.ins.mastery.Add(mastery);
            }
        , mastery.levels[player.ins.mastery.dic[mastery.name]].price);
    }

}
