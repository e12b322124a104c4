/*
 * Loads hidden entries and hidden groups from the same folder, Resources/SO/hidden, telling them
 * apart by asset type. Entries can then be looked up by name, with the hidden_ prefix added when
 * withPrefix is false.
 */
using System.Collections.Generic;
using System.Linq;

public class data_hidden
{
    public List<data_hidden_element> elements;
    public List<data_hidden_group> groups;

    public void LoadAll()
    {
        elements = UnityEngine.Resources.LoadAll("SO/hidden", typeof(data_hidden_element)).Cast<data_hidden_element>().ToList();
        groups = UnityEngine.Resources.LoadAll("SO/hidden", typeof(data_hidden_group)).Cast<data_hidden_group>().ToList();
    }

    public data_hidden_element Get_element(string name, bool withPrefix)
    {
        if (withPrefix) { return Get_element(name); }
        else { return Get_element(string.Format("{0}{1}", "hidden_", name)); }
    }

    public data_hidden_element Get_element(string name)
    {
        // Returns null when no entry has this name.
        return elements.Where(l => l.name == name).FirstOrDefault();
    }
}
