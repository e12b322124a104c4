/*
 * Lists every enhance entry through a pooled set of cells, rebuilt from the full list each time
 * the shared UI refresh fires while the page is enabled.
 */
using UnityEngine;

public class ui_bottom_page_dimension : MonoBehaviour
{
    //cell
    public GameObject cell_prefab;
    public Transform cell_parent;
    public SimplePool<data_enhance_element> pool;

    void Awake()
    {
        // Built in Awake so the pool exists before OnEnable's first refresh uses it.
        pool = new SimplePool<data_enhance_element>(cell_prefab, cell_parent);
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
        pool.Use_withList(data.ins.enhance.list);
    }
}
