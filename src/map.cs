/*
 * Keeps one shared map instance, two object pools for place and hidden markers, and a map mode.
 * Place markers are filled from data.ins.place.list in Start, and hidden markers are filled only
 * when Refresh_Hidden is called. Setting the mode to a new value fires Refresher.UI; setting the
 * same value does nothing.
 */
using UnityEngine;

public class map : MonoBehaviour
{
	public static map ins;
	public GameObject prefab_map_place;
	public GameObject prefab_map_hidden;
	public Transform parent_place;
	public Transform parent_hidden;
	SimplePool<data_place_element> pool_place;
	SimplePool<data_hidden_element> pool_hidden;

	public enum State
	{
		normal,
		portal,
	}
	State _state;

	private void Awake()
	{
		if (ins == null)
		{
			ins = this;
		}
		else
		{
			Destroy(this);
		}

		pool_place = new SimplePool<data_place_element>(prefab_map_place, parent_place, false);
		pool_hidden = new SimplePool<data_hidden_element>(prefab_map_hidden, parent_hidden, false);
	}

	private void Start()
	{
		// Start runs after every Awake in the scene, so both pools exist by the time this runs.
		pool_place.Use_withList(data.ins.place.list);
	}

	public void Refresh_Hidden()
	{
		pool_hidden.Use_withList(player.ins.hidden.elements);
	}

	public State state
	{
		get
		{
			return _state;
		}
		set
		{
			if (value != _state)
			{
				_state = value;
				Refresher.UI.Invoke();
			}
		}
	}
}
