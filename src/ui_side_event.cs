/*
 * Keeps at most one instance of the current event's button prefab under this object and replaces
 * it when the event skin changes.
 */
using UnityEngine;

public class ui_side_event : MonoBehaviour
{
	public  GameObject         win_events;
	private data_events_element events;
	private GameObject         obj_prefab;

	private void OnEnable()
	{
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded) Refresh_UI();
    }

	private void OnDisable()
	{
        Refresher.UI.RemoveListener(Refresh_UI);
    }

	private void Refresh_UI()
	{
		data_events_element events_new;

		// check/default
		events_new  = addon.ins.www.events_skin;

		// Reference comparison, so nothing is rebuilt while the same event stays set.
		if(events_new != events)
		{
			// The old button is destroyed before the new event is stored.
			if(obj_prefab != null)
				Destroy(obj_prefab);

			events = events_new;

			if(events != null)
			{
				// An event without a prefab leaves no button, but it is still recorded, so later
				// refreshes skip it.
				if(events.prefab_button == null) return;

				obj_prefab = Instantiate(events.prefab_button);
				obj_prefab.transform.SetParent(transform,false);
			}
		}
	}
}
