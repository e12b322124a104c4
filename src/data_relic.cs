/*
 * Holds every relic asset loaded from Resources by LoadAll; list stays null until that call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class data_relic
{
    public void LoadAll()
    {
        list = Resources.LoadAll("SO/relic", typeof(data_relic_element)).Cast<data_relic_element>().ToList();
    }

    public List<data_relic_element> list
    {
        get;
        private set;
    }
}
