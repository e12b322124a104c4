/*
 * Holds references to the center UI's charge, pin and sonar components so other code can reach
 * them through one object.
 */
using UnityEngine;

public class ui_center : MonoBehaviour
{
    public ui_center_charge charge;
    public ui_center_pin pin;
    public ui_center_sonar sonar;
}
