/*
 * Shows every listed panel while any bottom tab page is open (page_opened 0 or more) and hides
 * them otherwise, checked every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_bottom_sub : MonoBehaviour
{
    public List<GameObject> panels;



    void LateUpdate () {
        bool enabled = ui.ins.tab_bottom.page_opened >= 0;

        foreach (var item in panels) {
            item.SetActive (enabled);
        }
    }
}
