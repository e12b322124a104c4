/*
 * Shows one cell per player record, in the order of the record dictionary's keys, and redraws them
 * on enable and on every UI refresh. When there are more records than cells, the missing cells are
 * created; surplus cells are hidden instead of destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Linq;
using System.Collections.Generic;

public class ui_win_rewards_record : MonoBehaviour
{
    public GameObject cell_prefab;
    public Transform cell_parent;

    List<ui_win_rewards_record_cell> cells = new List<ui_win_rewards_record_cell>();
    private void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded)
            Refresh_UI();
    }
    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    private void Refresh_UI()
    {
        var key_list = player.ins.record.dic.Keys.ToList();

        var cell_size = cells.Count;
        var record_size = player.ins.record.dic.Count;

        // 기록할 리스트가 추가되었으면, 셀도 추가
        if (record_size > cell_size)
        {
            // Cells are only ever added. For example, 5 records and 3 cells create 2 new cells; if
            // the records later drop to 4, the fifth cell is hidden.
            int diff = record_size - cell_size;
            for(int i = 0; i < diff; i++)
            {
                var new_cell = Instantiate(cell_prefab);
                new_cell.transform.SetParent(cell_parent, false);

                cells.Add(new_cell.GetComponent<ui_win_rewards_record_cell>());
            }

            cell_size = cells.Count;
        }

        for (int i = 0; i < cell_size; i++)
        {
            if (i < record_size)
            {
                cells[i].gameObject.SetActive(true);
                // Cell i shows the record stored under the i-th key of key_list.
                cells[i].Refresh(player.ins.record.dic[key_list[i]]);
            }
            else
            {
                cells[i].gameObject.SetActive(false);
            }
        }
    }

}
