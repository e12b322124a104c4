using UnityEngine;

/// <summary>
/// Blows the rigid bodies under it away from its centre.
/// </summary>
public class Explosion_Manager : MonoBehaviour
{
    public float power = 10f;

    public void explode()
    {
        foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody>(true))
        {
            rb.isKinematic = false;
            rb.velocity = (rb.transform.position - transform.position).normalized * power;
        }
    }
}
