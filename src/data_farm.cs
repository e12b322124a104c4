using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Farm buildings loaded from Resources/SO/farm, and the farm's balance: bonus per craft level of
/// each type, gold farm times and the portal cooldown.
/// </summary>
[Serializable]
public class data_farm
{
    public enum Type
    {
        gold,
        sub,
    }

    public List<data_farm_element> elements;

    // Bonus per craft level of a building of this type (0.05 = 5%).
    public Dictionary<Type, float> status = new Dictionary<Type, float>() { { Type.gold, 0.05f }, { Type.sub, 0.05f } };
    public double reward_time_min = 60;
    public double reward_time_max_base = 3600;
    // Gold per second of farming, in catches of the best-record fish.
    public double reward_mult_base = 0.01;
    public double portal_time_base = 3600;

    public void LoadAll()
    {
        elements = Resources.LoadAll("SO/farm", typeof(data_farm_element)).Cast<data_farm_element>().ToList();
    }

    public data_farm_element Get_element(string name, bool withPrefix)
    {
        if (withPrefix)
            return Get_element(name);
        else
            return Get_element(string.Format("farm_{0}", name));
    }
    public data_farm_element Get_element(string name)
    {
        return elements.Where(l => l.name == name).FirstOrDefault();
    }

    /// <summary>
    /// The first building of the type by name, shown while none is selected.
    /// </summary>
    public GameObject prefab_default(Type type)
    {
        return elements.Where(l => l.type == type).OrderBy(l => l.name).First().prefab;
    }
}
