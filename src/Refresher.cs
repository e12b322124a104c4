/*
 * Static UnityEvent channels shared across the program. The components shown add listeners in
 * OnEnable, remove them in OnDisable, and call Invoke to tell every listener to refresh.
 */
using UnityEngine;
using UnityEngine.Events;


public class Refresher
{
	public static UnityEvent	Save					= new UnityEvent();
	public static UnityEvent	Load					= new UnityEvent();
	public static UnityEvent	Initiate				= new UnityEvent();
	public static UnityEvent	UI						= new UnityEvent();
	public static UnityEvent	Sec						= new UnityEvent();
	public static UnityEvent	Skin					= new UnityEvent();
	public static UnityEvent	Place					= new UnityEvent();
    public static UnityEvent	AfterDimensionChanged	= new UnityEvent();
}
