/*
 * Shared base for windows: Close hides this window and shows win_parent again if one is assigned.
 */
using UnityEngine;

public class ui_win_base : MonoBehaviour
{
    public GameObject win_parent;

    public void Close()
    {
        if (win_parent != null)
            win_parent.SetActive(true);

        this.gameObject.SetActive(false);
    }

    
}
