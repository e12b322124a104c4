/*
 * Loads every enhance asset from Resources/SO/enhance and keeps the list sorted by its order
 * field, lowest first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class data_enhance
{
    public List<data_enhance_element> list { get; private set; }

    public void LoadAll()
    {
        list = Resources.LoadAll("SO/enhance", typeof(data_enhance_element)).Cast<data_enhance_element>().ToList();
        list = list.OrderBy(x => x.order).ToList();
    }
}
