/*
 * Throws the object's Rigidbody once at Start, 8 to 10 up and 1 to 3 sideways, then spins it fast
 * every frame around forward without an Animator, or around up with one.
 */
using UnityEngine;

public class GarlicOctoFlyAway : MonoBehaviour {

    float startTime;

    Vector3 axisMask;

	// Use this for initialization
	void Start () {
        explode();

        if(GetComponent<Animator>() == null)
        {
            axisMask = Vector3.forward;
        }
        else
        {
            axisMask = Vector3.up;
        }
	}

    void explode()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.isKinematic = false;

        float x = Random.Range(1f, 3f);
        // A parent yaw of exactly 0 makes the sideways push negative x, so the throw direction
        // follows the way the parent faces.
        if (transform.parent.eulerAngles.y == 0) x *= -1;
        rb.velocity = new Vector3(x, Random.Range(8f, 10f));
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 dt = new Vector3(Time.deltaTime * 800, Time.deltaTime * 800, Time.deltaTime * 800);
        transform.Rotate(Vector3.Scale(dt, axisMask));
	}
}
