/*
 * Loads event assets from Resources/SO/events, drops any flagged prevent_load, and finds events by
 * asset name or by the dates on which they are active.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class data_events
{
    public List<data_events_element> list;

    public void LoadAll()
    {
        list = Resources.LoadAll("SO/events", typeof(data_events_element)).Cast<data_events_element>().ToList();
        list = list.Where(element => element.prevent_load == false).ToList();
    }

    public data_events_element Get_element(string name, bool withPrefix)
    {
        if (withPrefix) { return Get_element(name); }
        else { return Get_element(string.Format("{0}{1}","events_", name)); }
    }

    public data_events_element Get_element(string name)
    {
        // First throws when no event has this name, and that includes events removed by
        // prevent_load.
        return list.Where(l => l.name == name).First();
    }

    public List<data_events_element> Get_element_byDate(System.DateTime datetime)
    {
        // Can return several events, or an empty list, when windows overlap or none covers the
        // date.
        return list.Where(l => l.isOn(datetime)).ToList();
    }
}
