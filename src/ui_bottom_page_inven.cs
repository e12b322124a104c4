using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bag: one cell per slot up to the bag size, filled with the player's items in order.
/// </summary>
public class ui_bottom_page_inven : MonoBehaviour
{
    public GameObject cell_prefab;
    List<ui_bottom_page_inven_cell> cells = new List<ui_bottom_page_inven_cell>();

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
        List<player_inven_element> items = player.ins.inven.item_list;
        while (cells.Count < player.ins.inven.size_max)
        {
            GameObject cell = Instantiate(cell_prefab, transform);
            cell.name = "cell_" + cells.Count;
            cells.Add(cell.GetComponent<ui_bottom_page_inven_cell>());
        }
        for (int i = 0; i < cells.Count; i++) { cells[i].Refresh(i < items.Count ? items[i] : null); }
    }
}
