/*
 * A falling projectile. Fire sets its velocity, and each frame it moves in x and y until its
 * height is within 0.5 of the character's. It then explodes: it takes 1 off time_left during the
 * fight state, spawns a particle and destroys itself. A touch instead disables its collider, stops
 * its movement and shrinks it away. Subclasses override onUpdate and onExplode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class prefab_fish_legend_essence_prj : MonoBehaviour {
    public GameObject onExplodeParticle;
    protected bool fired;
    protected Vector2 fireSpeed;
    protected Renderer myRenderer;

    public void Fire(Vector2 fireSpeed) {
        fired = true;
        this.fireSpeed = fireSpeed;
    }

    void Awake() {
        fired = false;
        // Random spin on z at spawn; the integer Range gives 0 to 359 degrees.
        transform.Rotate(new Vector3(0, 0, Random.Range(0, 360)));
        myRenderer = GetComponent<Renderer>();
    }

    void Update() {
        onUpdate();
    }

    protected virtual void onUpdate() {
        if(fired) {
            transform.position = new Vector3(transform.position.x + fireSpeed.x * Time.deltaTime, transform.position.y + fireSpeed.y * Time.deltaTime, transform.position.z);
            // Only vertical distance counts, so any x offset is ignored.
            float distance_y = Mathf.Abs(transform.position.y - (game.ins.character.transform.position.y));
            if(distance_y < 0.5f) {
                // Disabling the collider first stops it being touched while it explodes.
                GetComponent<BoxCollider>().enabled = false;
                onExplode();
            }

        }
    }

    protected virtual void onExplode() {
        if(game.ins.state_now == game.state.fight) {
            game.ins.time_left -= 1;
        }

        Instantiate(onExplodeParticle, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }

    public void onTouched() {
        GetComponent<BoxCollider>().enabled = false;
        fired = false;
        StartCoroutine(shirink());
    }

    IEnumerator shirink() {
        while(true) {
            // Scale drops 20% per frame; from 1 it falls under 0.05 on the 14th frame.
            transform.localScale *= 0.8f;
            if(transform.localScale.x < 0.05f) {
                transform.localScale = Vector3.zero;
                Destroy(gameObject);
                yield break;
            }
            yield return null;
        }
    }
}
