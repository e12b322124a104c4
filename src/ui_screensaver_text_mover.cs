/*
 * Bobs a UI element up and down around its starting anchored position by up to 100 units,
 * following the sine of game time (about one cycle every 6.28 s).
 */
using UnityEngine;

public class ui_screensaver_text_mover : MonoBehaviour
{

    void Start()
    {
        rt = GetComponent<RectTransform>();
        initial_position = rt.anchoredPosition;
    }
    RectTransform rt;
    Vector2 initial_position;
    void Update()
    {
        rt.anchoredPosition = new Vector2(initial_position.x, initial_position.y + Mathf.Sin(Time.time) * 100);
    }
}
