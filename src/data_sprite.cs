/*
 * Builds a name-keyed lookup from a serialized sprite list. dic stays null until Set_Dic runs, and
 * repeated names keep the first sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class data_sprite
{
    public List<Sprite> list;
    public Dictionary<string, Sprite> dic { get; private set; }

    public void Set_Dic()
    {
        dic = new Dictionary<string, Sprite>();
        foreach (Sprite sprite in list)
        {
            if (!dic.ContainsKey(sprite.name))
                dic.Add(sprite.name, sprite);
        }
    }
}
