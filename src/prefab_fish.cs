/*
 * Passes effect requests to the shared anim and sound instances. The water, death particle and
 * clip calls each forward directly, with the death particle placed at pos_hit.
 */
using UnityEngine;

public class prefab_fish : MonoBehaviour {
        public Transform pos_rod;
        public Transform pos_hit;

        public void Particle_Water_Cam( ) {
                anim.ins.fish.particle_water_cam.Play();
        }
        public void Particle_Water_On( ) {
                anim.ins.fish.Play_Particle_Water(true);
        }
        public void Particle_Water_Off( ) {
                anim.ins.fish.Play_Particle_Water(false);
        }
        public void Particle_Death( ) {
                // The particle uses pos_hit's world position at the moment of the call.
                anim.ins.particle.Play(pos_hit.position, 0);
        }
        public void Play_Sfx_Clip(AudioClip sfx) {
                sound.ins.Play_Sfx(sfx);
        }
}
