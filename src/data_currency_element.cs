/*
 * Defines a currency asset with its limits, initial amount, icon and number format, and the quest
 * and rank it needs to unlock. toStringFormat renders an amount by format, optionally after a
 * rich-text quad tag named after the currency. check_currency_unlocked requires both the quest
 * condition and the rank condition. constant chooses whether the character's base_rank or current
 * rank is compared with rank.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class data_currency_element : ScriptableObject
{
    #region Fields
    public enum Format
    {
        none = 0,
        bigInt = 1,
        time = 2
    }

    public ObscuredDouble min;
    public ObscuredDouble max;
    public ObscuredDouble init;
    public Sprite icon;
    public ObscuredInt rank;
    public data_quest_element quest_need;
    public data_events_element event_need;
    public Format format;
    public ObscuredBool constant = true;
    public string quad{
        get{
            // For example, an asset named cur_gold gives <quad class="gold">.
            return string.Format("<quad class=\"{0}\">", name_withoutPrefix);
        }
    }
    public string name_withoutPrefix
    {
        get
        {
            return name.Replace("cur_", string.Empty);
        }
    }
#endregion

#region Public Methods
    public string toStringFormat(double num, bool withIcon)
    {
        string result_string = string.Empty;
        switch (format)
        {
            case Format.bigInt:
                result_string = stringFormat.bigNum_toString(num);
                break;
            case Format.time:
                result_string = stringFormat.sec_toTime(num);
                break;
            default:
                // The int cast drops the fraction, so 12.9 shows as 12.
                result_string = ((int)num).ToString();
                break;
        }

        if (withIcon)
        {
            // The icon tag and the number are separated by one space.
            return quad + " " + result_string;
        }
        return result_string;
    }
    #endregion

    #region
    public bool check_currency_unlocked()
    {
        // Currency is unlocked when quest and rank conditions are met.

        if (check_quest_condition() && check_rank_condition()) {
            return true;
        }

        return false;
    }

    bool check_quest_condition()
    {
        bool quest_done = true;
        
        // No required quest counts as met. Otherwise, the quest must be in the player's done
        // collection.
        return quest_need == null || (quest_need != null && player.ins.quest.done.Contains(quest_need) == quest_done);
    }

    bool check_rank_condition()
    {
        int player_rank = (int)player.ins.character.rank;
        // constant defaults to true, so base_rank is compared unless the asset turns it off.
        if((bool)constant) {
            player_rank = (int)player.ins.character.base_rank;
        }
        return player_rank >= (int)rank;
    }
    #endregion
}
