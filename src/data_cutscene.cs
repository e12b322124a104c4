/*
 * Loads every cutscene asset from Resources/SO/cutscene into a list and finds one by asset name. A
 * lookup returns null when no asset has that name.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System.Linq;

public class data_cutscene
{
    public List<data_cutscene_element> elements;

    public void LoadAll() 
    {
        elements = Resources.LoadAll("SO/cutscene", typeof(data_cutscene_element)).Cast<data_cutscene_element>().ToList();
    }
    public data_cutscene_element Get_element(string name, bool withPrefix) 
    {
        // withPrefix true means the name already includes cutscene_; false adds the prefix.
        if (withPrefix)
            return Get_element(name);
        else
            return Get_element(string.Format("cutscene_{0}", name));
    }
    public data_cutscene_element Get_element(string name)
    {
        return elements.Where(l => l.name == name).FirstOrDefault();
    }
}
