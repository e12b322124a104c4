/*
 * A special place whose charge time grows with the player's level in an attached upgrade craft.
 */
using UnityEngine;

public class data_place_element_special : data_place_element
{
    #region 필드
    public data_craft_element crafts_for_upgrade;
    #endregion

    #region property
    public override double charge_time_now()
    {
        // Scales linearly, so charge time 60 with multiplier 0.5 and level 2 gives 60 × (1 + 1) =
        // 120.
        if (crafts_for_upgrade != null)
            return (int)charge_time * (1f + (float)(crafts_for_upgrade as data_craft_element_special).mult * craft_lv);
        return (int)charge_time;
    }

    public int craft_lv
    {
        get
        {
            if (crafts_for_upgrade != null)
                return (int)player.ins.craft.Get_element(crafts_for_upgrade).lv;
            return 0;
        }
    }
    #endregion
}
