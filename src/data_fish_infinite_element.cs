/*
 * Infinite-mode fish whose rewards are tied to target levels. check_reward takes the level stored
 * for this fish in player.ins.fish.dic and the current run level from game.ins.fish_infinite. It
 * grants each reward whose target lies above the stored level and at or below the run level,
 * adding skins and currency to the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class data_fish_infinite_element : data_fish_element
{
    public List<LvRewardPair> reward_list;

    private List<int> _reward_level_info;
    public List<int> reward_level_info
    {
        get
        {
            // Built once on first read, so later edits to reward_list are not reflected in this
            // list.
            if (_reward_level_info == null)
            {
                _reward_level_info = new List<int>();
                init_reward_level_info();
            }
            return _reward_level_info;
        }
    }

    private void init_reward_level_info()
    {
        _reward_level_info.Clear();
        for (int i = 0; i < reward_list.Count; i++)
        {
            _reward_level_info.Add(reward_list[i].target_level);
        }
    }

    public void check_reward()
    {
        int minLevel = (int)player.ins.fish.dic[this];

        for (int i = 0; i < reward_list.Count; i++)
        {
            int tLv = reward_list[i].target_level;
            // A reward is paid when minLevel < target_level <= lv_now. Example: stored 10, run
            // level 25, targets 10, 20 and 30 pay only the reward at 20.
            if (minLevel < tLv)
            {
                if (game.ins.fish_infinite.lv_now >= tLv)
                {
                    player_receive_reward(reward_list[i]);
                }
            }
        }
    }

    private void player_receive_reward(LvRewardPair reward_info)
    {
        // Reward for Sumarine
        receive_reward_item(reward_info.reward);
        // Reward for Currency
        receive_reward_currency(reward_info.reward_currency);
    }

    private void receive_reward_item(data_skin_element reward)
    {
        // A null skin means the level grants currency only.
        if (reward == null) { return; }

        // Add to Player Item List
        player.ins.skin.Add(reward);
    }

    private void receive_reward_currency(List<CurNumPair> reward_currency)
    {
        // A null or empty list grants no currency.
        if (reward_currency != null && reward_currency.Count > 0)
        {
            player.ins.currency.Adds(reward_currency);
        }
    }
    
    [System.Serializable]
    public class LvRewardPair
    {
        public data_skin_element reward;
        public List<CurNumPair> reward_currency;
        public int target_level;
    }

    public void editor_sort_reward_info()
    {
        // Sorts ascending by target_level. Equal levels compare as 0, and List.Sort is not stable,
        // so their relative order may change.
        reward_list.Sort(delegate (LvRewardPair a, LvRewardPair b)
        {
            if(a.target_level > b.target_level)
            {
                return 1;
            }
            if (a.target_level == b.target_level)
            {
                return 0;
            }
            return -1;
        });
    }
}
