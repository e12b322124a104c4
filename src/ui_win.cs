using UnityEngine;

/// <summary>
/// Holds the windows: each child carrying a ui_win_base is one window, found by its object name
/// (e.g. "win_parallel").
/// </summary>
public class ui_win : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public bool isOpening { get { return Top() != null; } }

    /// <summary>
    /// Only one window shows at a time: the others close and the named one opens.
    /// </summary>
    public GameObject Open(string name)
    {
        CloseAll();
        GameObject win = transform.Find(name).gameObject;
        win.SetActive(true);
        return win;
    }

    /// <summary>
    /// Closes the last open window through its own Close, which goes back to its parent window.
    /// </summary>
    public void Close()
    {
        ui_win_base top = Top();
        if (top != null) top.Close();
    }

    /// <summary>
    /// The last open window, or null.
    /// </summary>
    ui_win_base Top()
    {
        ui_win_base top = null;
        foreach (Transform t in transform)
        {
            ui_win_base win = t.GetComponent<ui_win_base>();
            if (win != null && t.gameObject.activeSelf) top = win;
        }
        return top;
    }

    public void CloseAll()
    {
        foreach (Transform t in transform)
            if (t.GetComponent<ui_win_base>() != null) t.gameObject.SetActive(false);
    }
}
