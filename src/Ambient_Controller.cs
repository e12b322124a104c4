using UnityEngine;

/// <summary>
/// Holds the ambient sky colour that anim_ambient sets and the cameras follow.
/// </summary>
public class Ambient_Controller : MonoBehaviour
{
    public static Ambient_Controller ins;

    public Color color_sky = new Color(0.55f, 0.8f, 1f);

    void Awake()
    {
        ins = this;
    }
}
