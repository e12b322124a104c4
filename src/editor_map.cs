/*
 * Map editor view. Awake loads all place and hidden assets from Resources and builds one pool for
 * each kind. Refresh then uses those pools to show only the entries whose rank is at or below the
 * slider value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class editor_map : MonoBehaviour
{
    public SimplePool<data_place_element> pool_place;
    public SimplePool<data_hidden_element> pool_hidden;

    public GameObject prefab_place;
    public GameObject prefab_hidden;

    public Transform parent_place;
    public Transform parent_hidden;

    List<data_place_element> place;
    List<data_hidden_element> hidden;

    // UI
    public Slider slider_rank;
    public Text text_rank;
    // UI

    public void Awake()
    {
        place = Resources.LoadAll("SO/place", typeof(data_place_element)).Cast<data_place_element>().ToList();
        hidden = Resources.LoadAll("SO/hidden", typeof(data_hidden_element)).Cast<data_hidden_element>().ToList();

        pool_place = new SimplePool<data_place_element>(prefab_place, parent_place, true);
        pool_hidden = new SimplePool<data_hidden_element>(prefab_hidden, parent_hidden, true);
    }

    public void Refresh()
    {
        // The cast truncates the slider value. For example, 3.7 becomes rank 3, which keeps
        // entries ranked 0 to 3.
        int rank = (int)slider_rank.value;
        text_rank.text = rank.ToString();

        List<data_place_element> list_place = place.Where(p=>(int)p.rank <= rank).ToList();
        List<data_hidden_element> list_hidden = hidden.Where(p=>(int)p.rank <= rank).ToList();

        // Each pool is handed the filtered list, so entries above the rank are left out of the
        // view.
        pool_place.Use_withList(list_place);
        pool_hidden.Use_withList(list_hidden);
    }

    public void Save()
    {
        // Reaches every component on this object and its descendants that defines a Save_Map
        // method.
        this.BroadcastMessage("Save_Map");
    }
}
