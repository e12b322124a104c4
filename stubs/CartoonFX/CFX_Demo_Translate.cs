// Stand-in for Cartoon FX's CFX_Demo_Translate (third-party demo script, global namespace): moves its object along its own axis every Update.
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    public float speed = 30f;
    public Vector3 axis = Vector3.forward;

    // Moves along its own axis, as Transform.Translate in self space.
    void Update() => transform.position += transform.rotation * axis * (speed * Time.deltaTime);
}
