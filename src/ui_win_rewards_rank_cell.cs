/*
 * Shows one rank: its number, the icons of whatever that rank unlocks, and a reached or unreached
 * look that depends on the player's base rank.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ui_win_rewards_rank_cell : SimplePool_element<int>
{
    SimplePool<Sprite> pool_icons;

    public GameObject icons_prefab;
    public Transform icons_parent;

    private Outline[] _outlines;
    public CanvasGroup canvasGroup;
    public Text text_rank;

    private Outline[] outlines
    {
        get
        {
            // The outlines are collected once, including those on inactive children, and the same
            // array is reused on later refreshes.
            if (_outlines == null)
                _outlines = GetComponentsInChildren<Outline>(true);

            return _outlines;
        }
    }
    private float target_alpha
    {
        get
        {
            // For example, with base rank 10, cells 1 to 10 get alpha 1 and cell 11 gets 0.3.
            return player.ins.character.base_rank >= Data ? 1f : 0.3f;
        }
    }



    private void OnDisable()
    {
        if (pool_icons != null)
            pool_icons.Destroy_All();
    }

    public override void Instantiate()
    {
        Refresh();
    }
    public void Refresh_Manual()
    {
        Refresh();
    }
    private void Refresh()
    {
        // The icon pool is created on the first refresh and kept; OnDisable only empties it.
        if (pool_icons == null)
            pool_icons = new SimplePool<Sprite>(icons_prefab, icons_parent, false);



        text_rank.text = Data.ToString();

        var icon_list = new List<Sprite>();

        // A rank with no entry in the unlock table gets no icons.
        if (data.ins.rank_unlock_info.rank_contents_pair.ContainsKey(Data))
        {
            List<RankUnlockObject> target_objs = data.ins.rank_unlock_info.rank_contents_pair[Data];
            for (int i = 0, max = target_objs.Count; i < max; i++)
            {
                icon_list.Add(target_objs[i].icon);
            }
        }

        for (int i = 0; i < icon_list.Count; i++)
        {
            // The pool is keyed by sprite, so an icon that is already shown is not added again,
            // and a sprite listed twice yields one icon.
            if (pool_icons.Get_Element(icon_list[i]) == null)
                pool_icons.Add_Use(icon_list[i]);
        }


        // Outlines are switched on only for reached ranks, and both branches take the alpha from
        // target_alpha, which makes the same comparison.
        if (player.ins.character.base_rank >= Data) // 현재 보다 아래 등급이면 활성화
        {
            foreach (var i in outlines)
            {
                i.enabled = true;
            }

            canvasGroup.alpha = target_alpha;
        }
        else
        {
            foreach (var i in outlines)
            {
                i.enabled = false;
            }

            canvasGroup.alpha = target_alpha;
        }
    }
}
