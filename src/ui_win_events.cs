/*
 * Shows the current skin event by creating an instance of that event's own UI prefab. The instance
 * is rebuilt only when the event object changes. If the prefab holds a skin cell, that cell
 * becomes the template for a pooled list of the event's skins.
 */
using UnityEngine;

public class ui_win_events : ui_win_base
{
    public Transform event_parent;

    data_events_element events;
    GameObject event_prefab;

    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    void Refresh_UI()
    {
        // This local hides the field of the same name; the field holds the event that was last
        // built.
        data_events_element events = addon.ins.www.events_skin;

        // If the event is unchanged, the instance already built is kept as it is; a null event
        // clears the old UI and builds nothing.
        if (this.events != events)
        {
            this.events = events;
            if (event_prefab != null)
            {
                Destroy(event_prefab);
            }

            if (this.events != null)
            {
                event_prefab = Instantiate(events.prefab_ui);
                event_prefab.transform.SetParent(event_parent, false);
                // An event that sells skins lists them, one copy each of the cell its UI holds.
                ui_win_events_skin_cell cell = event_prefab.GetComponentInChildren<ui_win_events_skin_cell>();
                if (cell != null)
                {
                    // The template cell is hidden and the pool clones it under the same parent,
                    // one clone per entry in skins.
                    cell.gameObject.SetActive(false);
                    new SimplePool<data_skin_element>(cell.gameObject, cell.transform.parent).Use_withList(this.events.skins);
                }
            }
        }
    }
}
