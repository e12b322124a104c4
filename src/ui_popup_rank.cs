/*
 * Rank popup: it shows the rank and the level range it covers. In the base dimension, it also
 * shows the icons of content unlocked at that rank. The icons are collected from the rank's unlock
 * entries into a sprite list, and each pooled cell shows one of them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_rank : MonoBehaviour
{
    public Text text_rank;
    public Text text_fish_stat;

    public GameObject panel_contents;

    public SimplePool<Sprite> pool;

    public Transform pool_parent;
    public GameObject pool_prefab;

    void Awake()
    {
        pool = new SimplePool<Sprite>(pool_prefab, pool_parent, false);
    }

    public void Open(int target_rank)
    {
        gameObject.SetActive(true);

        text_rank.text = target_rank.ToString();
        // The level range comes from Get_lvMin and Get_lvMax for the rank and is passed to the
        // localized string as its two arguments.
        text_fish_stat.text = stringFormat.get_language("popup_rank_fish_stat", data.ins.setting.Get_lvMin(target_rank), data.ins.setting.Get_lvMax(target_rank));

        // Outside the base dimension, the unlock panel is always hidden.
        if(player.ins.dimension.is_base_dimension(false))
        {
            // Ranks with no entry in the unlock table hide the panel instead of showing an empty
            // one.
            if(data.ins.rank_unlock_info.rank_contents_pair.ContainsKey(target_rank) == true)
            {
                List<Sprite> pool_data = new List<Sprite>();

                List<RankUnlockObject> rank_unlock = data.ins.rank_unlock_info.rank_contents_pair[target_rank];

                for (int i = 0; i < rank_unlock.Count; i++)
                {
                    pool_data.Add(rank_unlock[i].icon);
                }

                panel_contents.SetActive(true);

                // The pool is only refilled on this branch; when the panel is hidden, the cells it
                // already holds are left as they are.
                pool.Use_withList(pool_data);
            }
            else
            {
                panel_contents.SetActive(false);
            }
        }
        else
        {
            panel_contents.SetActive(false);
        }   
    }
}
