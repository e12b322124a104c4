/*
 * Loads in-app purchase assets from Resources/SO/iap and finds them by name, adding the iap_
 * prefix when withPrefix is false.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class data_iap
{
    public List<data_iap_element> elements;

    public void LoadAll()
    {
        elements = Resources.LoadAll("SO/iap", typeof(data_iap_element)).Cast<data_iap_element>().ToList();
    }

    public data_iap_element Get_element(string name, bool withPrefix)
    {
        if (withPrefix) { return Get_element(name); }
        else { return Get_element(string.Format("{0}{1}", "iap_", name)); }
    }

    public data_iap_element Get_element(string name)
    {
        // First throws when no product has this name.
        return elements.Where(l => l.name == name).First();
    }
}
