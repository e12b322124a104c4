using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The events running today.
/// </summary>
public class addon_www : MonoBehaviour
{
    public List<data_events_element> events { get { return data.ins.events.Get_element_byDate(DateTime.Now); } }

    /// <summary>
    /// The first running event that sells skins, or null.
    /// </summary>
    public data_events_element events_skin { get { return events.Find(e => e.skins.Count > 0); } }
}
