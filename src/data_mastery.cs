/*
 * Loads mastery assets into a name-keyed dictionary, keeping the first asset for each duplicate
 * name, then rebuilds the dictionary by ascending order.
 */
using System.Collections.Generic;
using System.Linq;

public class data_mastery
{
    public Dictionary<string, data_mastery_element> dic { get; private set; }

    public void Set_Dic()
    {
        UnityEngine.Object[] elements = UnityEngine.Resources.LoadAll("SO/mastery", typeof(data_mastery_element));
        dic = new Dictionary<string, data_mastery_element>();

        foreach (data_mastery_element item in elements)
        {
            if (!dic.ContainsKey(item.name))
            {
                dic.Add(item.name, item);
            }
        }

        // OrderBy is stable, so masteries with equal order keep their load order while the new
        // dictionary is filled.
        dic = dic.OrderBy(item => item.Value.order)
            .ToDictionary(v => v.Key, v => v.Value);
    }
}
