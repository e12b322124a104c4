/*
 * Lists the chat add-on's blocked users, one reusable cell per entry, and redraws them on enable
 * and on every UI refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_win_sendbird_block : MonoBehaviour
{
    public GameObject cell_prefab;
    public Transform cell_parent;
    List<ui_win_sendbird_block_cell> cells = new List<ui_win_sendbird_block_cell>();

    private void OnEnable()
    {
        Refresher.UI.AddListener(Refresh);
        Refresh();
    }
    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh);
    }

    private void Refresh()
    {
        var cell_size = cells.Count;
        var ban_size = addon.ins.sendbird.list_ban.Count;

        // 텍스트가 추가되었으면, 셀도 추가
        if (ban_size > cell_size)
        {
            // Cells grow to match the list and are never destroyed. For example, with 4 blocked
            // users and 6 cells, the last 2 cells are hidden.
            int diff = ban_size - cell_size;
            for (int i = 0; i < diff; i++)
            {
                var new_cell = GameObject.Instantiate(cell_prefab);
                new_cell.transform.SetParent(cell_parent, false);

                cells.Add(new_cell.GetComponent<ui_win_sendbird_block_cell>());
            }

            cell_size = cells.Count;
        }

        for (int i = 0; i < cell_size; i++)
        {
            if (i < ban_size)
            {
                cells[i].gameObject.SetActive(true);
                // Each cell receives the blocked user's id, which is used for unblocking, and the
                // nickname, which is used for display.
                cells[i].Refresh(addon.ins.sendbird.list_ban[i].id, addon.ins.sendbird.list_ban[i].nickname);
            }
            else
            {
                cells[i].gameObject.SetActive(false);
            }
        }
    }
}
