/*
 * Mastery page that splits all mastery entries by whether the player's base rank reaches each
 * one's need_rank, then feeds either every entry or only unlocked unfinished ones to a cell pool;
 * the toggle just fires the shared refresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_page_mastery : MonoBehaviour
{
    //cell
    public GameObject cell_prefab;
    public Transform cell_parent;
    public SimplePool<data_mastery_element> pool;

    public Toggle toggle_showAll;
    public bool showAll => toggle_showAll.isOn;

    //ui_
    void Awake()
    {
        pool = new SimplePool<data_mastery_element>(cell_prefab, cell_parent);
    }

    void OnEnable()
    {
        //trigger
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) { Refresh_UI(); }
    }
    void OnDisable()
    {
        //trigger
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        List<data_mastery_element> activeList = data.ins.mastery.dic.Values.ToList();
        List<data_mastery_element> active_isOpened = new List<data_mastery_element>();
        List<data_mastery_element> active_isClosed = new List<data_mastery_element>();

        for (int i=0; i<activeList.Count; i++)
        {
            data_mastery_element active = activeList[i];

            //①recognizeOpened
            if (player.ins.character.base_rank >= active.need_rank) { active_isOpened.Add(active); }
            else { active_isClosed.Add(active); }
        }

        // The source list is reused as the output, so it is emptied once the entries are split
        // into the two groups.
        activeList.Clear();

        //②list_insert
        if (showAll)
        {
            //①②【all only】
            activeList.AddRange(active_isOpened);
            // Unlocked entries come first in dictionary order, then locked ones by rising
            // need_rank, so ranks 5, 2, 9 list as 2, 5, 9.
            activeList.AddRange(active_isClosed.OrderBy(m => m.need_rank));
        }
        else
        {
            //①【matsery_open :incremental, matsery_max : removed】
            active_isOpened.RemoveAll(m => player.ins.mastery.dic[m.name] >= m.lv_max);

            //②
            activeList.AddRange(active_isOpened);
        }

        pool.Use_withList(activeList);
    }

    public void OnClick_Toggle()
    {
        Refresher.UI.Invoke();
    }

    public void OnClick_Tutorial()
    {
        ui.ins.popup.Add_tutorial("tutorial_mastery");
    }
}
