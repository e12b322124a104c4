/*
 * Describes one skin: its type, rank range, price, optional source event, and asset lookups built
 * from its type and name. It computes upgrade prices, finds the harbor place that offers it, and
 * builds localized text saying where it comes from.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;
using System;

[Serializable]
public class data_skin_element : ScriptableObject
{
    public data_skin.Type type;
    public ObscuredInt rank_min;
    public ObscuredInt rank_max = 2;
    public CurNumPair price;
    public data_events_element events;
    public bool prevent_load;
    public bool prevent_shop;

    public CurNumPair price_upgrade(int rank_now)
    {
        // Builds a new pair so the asset's own base price stays unchanged. The price doubles per
        // rank, so base 100 at rank_now 1 becomes 100 × 2² = 400, rounded up.
        CurNumPair price = new CurNumPair(this.price.currency, this.price.num);
        price.num = Math.Ceiling(price.num * Mathf.Pow(2, rank_now + 1));
        return price;
    }

    public Sprite icon
    {
        get { return Resources.Load(string.Format("Icon/skin/{0}/{1}", type, name), typeof(Sprite)) as Sprite; }
    }

    public GameObject prefab
    {
        get
        {
            return Resources.Load(string.Format("Prefab/skin/{0}/{1}", type, name), typeof(GameObject)) as GameObject;
        }
    }

    public Material material
    {
        get
        {
            // Shares the prefab's path, and the type filter passed to Resources.Load picks the
            // material instead of the game object.
            return Resources.Load(string.Format("Prefab/skin/{0}/{1}", type, name), typeof(Material)) as Material;
        }
    }

    public Material material_sub
    {
        get
        {
            return Resources.Load(string.Format("Prefab/skin/{0}/{1}_sub", type, name), typeof(Material)) as Material;
        }
    }

    private data_place_element _place;
    public data_place_element place
    {
        get
        {
            // Searches harbor places for one that lists this skin. A miss stays null, so the
            // search runs again on each access.
            if (_place == null)
                _place = data.ins.place.list.Where(place => place is data_place_element_harbor && (place as data_place_element_harbor).skin.Contains(this)).FirstOrDefault();
            return _place;
        }
    }

    public string from
    {
        get
        {
            string from = "???";
            // Checks sources in priority order: event name, then diamond price, then harbor, then
            // "???".
            if (events != null)
                from = events.name.get_language();
            else if (price.currency == data.ins.currecny.diamond)
                from = "<quad class=\"diamond\"> " + "skinfrom_store".get_language();
            else if (place != null)
                from = "<quad class=\"map_harbor\"> " + place.name.get_language();

            return "skinfrom".get_language(from);
        }
    }

    public string name_withoutPrefix
    {
        get { return name.Replace(string.Format("skin_{0}_", type.ToString()), string.Empty); }
    }
}
