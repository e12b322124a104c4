using UnityEngine;

/// <summary>
/// Debug logging used by the game scripts.
/// </summary>
public static class MyDebug
{
    public static void Log(object message) { Debug.Log(message); }

    public static void print(object message) { Debug.Log(message); }
}
