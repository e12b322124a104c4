/*
 * Settings for one tutorial: when it pops up, by reached rank and dimension, and when it shows in
 * the menu, by base rank and an optional event. Its prefab is loaded by asset name.
 */
#pragma warning disable 0414
using System;
using UnityEngine;

[Serializable]
public class data_tutorial_element : ScriptableObject {
    public int need_rank;

    public bool activate_on_rank_reached;
    [ConditionalHide("activate_on_rank_reached", true)]
    public int popup_rank;
    public Dimension_Type target_popup_dimension = Dimension_Type.Base;

    public int order;
    public int group;
    public data_events_element need_event;

    public GameObject prefab {
        get {
            return Resources.Load(string.Format("Prefab/tutorial/{0}", name), typeof(GameObject)) as GameObject;
        }
    }

    public bool popup_in_right_dimension {
        get {
            // Both always matches. Base and Parallel depend on whether the player is in the base
            // dimension, and any other value never matches.
            switch (target_popup_dimension) {
            case Dimension_Type.Both:
                return true;
            case Dimension_Type.Base:
                if (player.ins.dimension.is_base_dimension()) {
                    return true;
                }
                return false;
            case Dimension_Type.Parallel:
                if (!player.ins.dimension.is_base_dimension()) {
                    return true;
                }
                return false;
            default:
                return false;
            }
        }
    }

    public bool menu_visible {
        get {
            return (int)player.ins.character.base_rank >= need_rank && (need_event == null || addon.ins.www.events.Contains(need_event));
        }
    }
}
