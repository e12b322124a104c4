/*
 * Loads every craft recipe asset from Resources/SO/craft into a list and finds one by asset name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class data_craft
{
    public List<data_craft_element> elements;

    public void LoadAll()
    {
        elements = Resources.LoadAll("SO/craft", typeof(data_craft_element)).Cast<data_craft_element>().ToList();
    }
    public data_craft_element Get_element(string name, bool withPrefix)
    {
        // withPrefix true means the name already starts with craft_; false adds that prefix.
        if (withPrefix)
            return Get_element(name);
        else
            return Get_element(string.Format("craft_{0}", name));
    }
    public data_craft_element Get_element(string name)
    {
        // First throws when no asset has this exact name. The search is a linear scan of the list.
        return elements.Where(l => l.name == name).First();
    }
}
