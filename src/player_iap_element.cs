/*
 * Holds one in-app purchase's data entry alongside a flag for whether its reward has been given.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON_Ex;

public class player_iap_element
{
    public player_iap_element(data_iap_element iap_data, bool rewarded)
    {
        this.iap_data = iap_data;
        this.rewarded = rewarded;
    }

    /// <summary>
    /// Only the constructor sets this, while rewarded stays writable from outside.
    /// </summary>
    public data_iap_element iap_data { get; private set; }
    public bool rewarded;
}
