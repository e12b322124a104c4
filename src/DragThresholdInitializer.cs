/*
 * Sets the UI drag threshold in pixels from a physical distance in centimetres, using the screen's
 * DPI.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragThresholdInitializer : MonoBehaviour
{
    private const float inchToCm = 2.54F;
    public float dragThresholdCM = 0.3f;

    void Start()
    {
        // Converts cm to inches, then to pixels, truncating; for example 0.3 cm at 254 dpi gives
        // 30 pixels.
        EventSystem.current.pixelDragThreshold = (int)( dragThresholdCM *
            Screen.dpi / inchToCm );
    }
}
