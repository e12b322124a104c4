/*
 * Fills a pooled list with every relic entry, rebuilt from the full relic list on each shared UI
 * refresh while the page is enabled.
 */
using UnityEngine;

public class ui_bottom_page_gem : MonoBehaviour
{
    //cell
    public GameObject cell_prefab;
    public Transform cell_parent;
    public SimplePool<data_relic_element> pool;

    //special_place
    public data_place_element place_special_003;

    void Awake()
    {
        // Created in Awake so the pool exists before OnEnable refreshes.
        pool = new SimplePool<data_relic_element>(cell_prefab, cell_parent);
    }

    void OnEnable()
    {
        //trigger
        Refresher.UI.AddListener(Refresh_UI);

        if (player.isLoaded) { Refresh_UI(); }
    }
    void OnDisable()
    {
        //trigger
        Refresher.UI.RemoveListener(Refresh_UI);
    }
    void Refresh_UI()
    {
        pool.Use_withList(data.ins.relic.list);
    }
}
