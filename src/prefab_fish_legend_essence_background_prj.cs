/*
 * A projectile variant that, once fired, moves in local space and is destroyed when its renderer
 * is no longer visible; it never explodes.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class prefab_fish_legend_essence_background_prj : prefab_fish_legend_essence_prj {
    protected override void onUpdate() {
        if(fired) {
            transform.Translate(fireSpeed * Time.deltaTime);
            if(!myRenderer.isVisible) {
                Destroy(gameObject);
            }
        }
    }
}
