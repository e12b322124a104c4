/*
 * Sends a Unity Analytics custom event whose name embeds the rank reached, carrying the player's
 * elapsed play time and base level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class addon_unity_analytics : MonoBehaviour
{
    public void LogRank(int rank_achieved)
    {
        Dictionary<string, object> segments = new Dictionary<string, object>();

        segments["play_time"] = player.ins.time.passed;
        segments["level"] = player.ins.character.base_lv;

        // For example, rank 3 gives the event name Rank_3_reached.
        string eventName = "Rank_" + rank_achieved + "_reached";
        Analytics.CustomEvent(eventName, segments);
    }
}
