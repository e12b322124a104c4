/*
 * Lists one pooled cell per rank in the rewards window, adds only the cells that are missing on
 * each UI refresh, and lets other code redraw the cell of a single rank.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class ui_win_rewards_rank : MonoBehaviour
{
    public static ui_win_rewards_rank ins;

    public SimplePool<int> pool;
    public Transform pool_parent;
    public GameObject pool_prefab;

    private List<int> _ranks;
    private List<int> ranks
    {
        get
        {
            // Built once on first read: the loop breaks at 47 before adding it, so the list holds
            // ranks 1 through 46, which is 46 entries.
            if (_ranks == null)
            {
                _ranks = new List<int>();
                for (int rank = 1; rank <= 47; rank++)
                {
                    if (rank >= 47) break;

                    _ranks.Add(rank);
                }
            }

            return _ranks;
        }
    }

    Coroutine add_element_coroutine;

    private void Awake()
    {
        pool = new SimplePool<int>(pool_prefab, pool_parent, false);

        if (ins == null)
            ins = this;
    }

    private void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded)
            Refresh_UI();
    }
    private void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);

        // Emptying the pool here means the next enable rebuilds every cell through Refresh_UI.
        pool.Destroy_All();
    }


    private void Refresh_UI()
    {
        for (int i = 0; i < ranks.Count; i++)
        {
            if (pool.Get_Element(ranks[i]) == null)
            {
                pool.Add_Use(ranks[i]);
            }
        }
    }

    /// <summary>
    /// Does nothing while this window is inactive or when no cell exists for current_rank.
    /// </summary>
    public void Refresh_Target_UI(int current_rank)
    {
        if (this.gameObject.activeSelf && pool != null)
        {
            var cell_target = pool.Get_Element(current_rank);

            if (cell_target != null)
            {
                cell_target.GetComponent<ui_win_rewards_rank_cell>().Refresh_Manual();
            }
        }
    }
}
