/*
 * Loads the skin assets once, skipping those flagged prevent_load, and indexes them by skin type
 * and then by asset name. Lookups by type go through that two-level dictionary and fall back to
 * the type's default skin. Lookup by full name scans the flat list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class data_skin
{
    public enum Type
    {
        rod,
        hat,
        hair,
        body,
        ship,
        inven,
        skill,
        pet,
        turret_00,
        turret_01,
        turret_02,
        turret_03
    }

    private List<data_skin_element> _list;

    public List<data_skin_element> list
    {
        get
        {
            // Loaded from SO/skin on first access and reused by every later call.
            if (_list == null)
            {
                var res = Resources.LoadAll("SO/skin", typeof(data_skin_element)).Cast<data_skin_element>();
                _list = res.Where(skin => !skin.prevent_load).ToList();
            }
            return _list;
        }
    }

    private Dictionary<Type, Dictionary<string, data_skin_element>> _dic;
    public Dictionary<Type, Dictionary<string, data_skin_element>> dic
    {
        get
        {
            if (_dic == null)
            {
                _dic = new Dictionary<Type, Dictionary<string, data_skin_element>>();
                foreach (data_skin_element skin in list)
                {
                    if (!dic.ContainsKey(skin.type))
                        dic.Add(skin.type, new Dictionary<string, data_skin_element>());

                    // When names repeat within a type, the first skin in list is kept.
                    if (!dic[skin.type].ContainsKey(skin.name))
                        dic[skin.type].Add(skin.name, skin);
                }
            }
            return _dic;
        }
    }

    public data_skin_element Get_Default(Type type)
    {
        // Returns the first entry the type's inner dictionary enumerates, and throws when the type
        // has no skins.
        return dic[type].First().Value;
    }

    public data_skin_element Get_dic(Type type, string name, bool withPrefix)
    {
        if (!withPrefix)
            name = string.Format("skin_{0}_{1}", type.ToString(), name);

        // An unknown name falls back to the default skin of that type instead of failing.
        if (dic[type].ContainsKey(name))
            return dic[type][name];
        else
            return Get_Default(type);
    }

    public data_skin_element Get_item(string name)
    {
        // Matches the full asset name, and throws InvalidOperationException when nothing matches.
        return list.Where(item => item.name == name).First();
    }
}
