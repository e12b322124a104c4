/*
 * Shows the loading panel whenever num_loadRequest is above zero, checked once per frame after
 * Update.
 */
using UnityEngine;

public class ui_loading : MonoBehaviour
{
    public GameObject Panel_Load;
    public GameObject Panel_Fader;

    [HideInInspector]
    public int num_loadRequest;

    private void LateUpdate()
    {
        Panel_Load.SetActive(num_loadRequest > 0);
    }
}
