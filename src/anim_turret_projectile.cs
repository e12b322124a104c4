/*
 * Fires the projectile at the current fish's hit point.
 */
using UnityEngine;

public class anim_turret_projectile : MonoBehaviour {
  public Projectile projectile;
  public void Shot(){
    projectile.Shot(anim.ins.fish.prefab.pos_hit);
  }
}
