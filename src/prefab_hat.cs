/*
 * Shows either the front or the back object from one flag, never both together.
 */
using UnityEngine;

public class prefab_hat : MonoBehaviour {
    public GameObject front, back;
    public void Refresh_Side(bool isFront) {
        front.SetActive(isFront);
        back.SetActive(!isFront);
    }
}
