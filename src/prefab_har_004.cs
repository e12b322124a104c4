/*
 * Gives a scene object a public Open_win method, which returns without changing any state.
 */
using UnityEngine;

public class prefab_har_004 : MonoBehaviour {
    public void Open_win() {
    }
}
