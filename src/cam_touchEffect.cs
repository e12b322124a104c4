/*
 * Plays a touch particle effect where the first finger or left mouse button goes down. The effect
 * is placed in world space through this object's Camera. Play reuses any pooled particle system
 * that has finished and otherwise instantiates another one from prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public class cam_touchEffect : MonoBehaviour
{
    public GameObject prefab;

    Camera _myCam;
    Camera myCam
    {
        get
        {
            if (_myCam == null)
            {
                // The Camera is looked up once on first use and then cached.
                _myCam = GetComponent<Camera>();
            }
            return _myCam;
        }
    }

    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is checked, and only on its Began phase, so held or extra
            // fingers spawn nothing.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                Play(myCam.ScreenToWorldPoint(Input.GetTouch(0).position) + Vector3.forward);
            }
        }
        if (Input.GetMouseButtonDown(0))
        {
            // Vector3.forward pushes the effect one unit in front of the camera plane, as for a
            // touch.
            Play(myCam.ScreenToWorldPoint(Input.mousePosition) + Vector3.forward);
        }
    }

    List<ParticleSystem> particles = new List<ParticleSystem>();
    void Play(Vector3 position)
    {
        ParticleSystem particle = null;
        // The first system that is not playing is reused. The pool only grows here, so its size is
        // the largest number of effects playing at once.
        foreach (var p in particles)
        {
            if (!p.isPlaying)
            {
                particle = p;
                break;
            }
        }
        if (particle == null)
        {
            var particle_obj = Instantiate(prefab);
            var particle_comp = particle_obj.GetComponent<ParticleSystem>();
            // New systems are parented to this object so they stay under the camera.
            particle_comp.transform.SetParent(transform);
            particles.Add(particle_comp);

            particle = particle_comp;
        }
        particle.transform.position = position;
        particle.Play();
    }
}
