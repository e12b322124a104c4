/*
 * Runs a boss's projectile volley. SummonProjectiles starts a coroutine that plays the spark and
 * fireflower particles and waits projectileSummonDelay seconds. It then spawns fallProjectileCount
 * projectiles at random points in a box, each fired at projectFallSpeed. Before the volley, and
 * after each spawn, it stops early if the Base Layer is in fight_success. The spark particle is
 * stopped when the volley ends or is cancelled.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class prefab_fish_legend_essence : MonoBehaviour {
    public ParticleSystem sparkParticle;
    public ParticleSystem fireflowerParticle;
    public GameObject projectile_front;
    public BoxCollider fall_projectile_summon_range;
    public Vector2 projectFallSpeed;

    public float projectileSummonDelay = 2.0f;
    public float fallProjectSummonOffsetTime;
    public int fallProjectileCount;

    private float fish_summon_position_z = -6.8f;
    private Animator animator;
	private Coroutine projectileCoroutine;

    void Awake() {
        animator = GetComponent<Animator>();
    }

    public void SummonProjectiles() {
        // Each call starts a new coroutine and overwrites the stored handle, so repeated calls run
        // side by side.
        projectileCoroutine = StartCoroutine(summonProjectilesCoroutine());
    }

    IEnumerator summonProjectilesCoroutine() {
        startParty();
        yield return new WaitForSeconds(projectileSummonDelay);
        int layerIndex = animator.GetLayerIndex("Base Layer");
        bool isFightSuccess = animator.GetCurrentAnimatorStateInfo(layerIndex).IsName("fight_success");
        if(isFightSuccess) {
            MyDebug.Log("Summon Falling Projectile Cancel");
            sparkParticle.Stop();
            yield break;
        }

        // Waits for the whole volley, so the spark stops only after the last wait or an early
        // exit.
        yield return StartCoroutine(summonFallingProjectilesCoroutine());
        sparkParticle.Stop();
    }

    void startParty() {
        sparkParticle.Clear();
        fireflowerParticle.Clear();
        sparkParticle.Play();
        fireflowerParticle.Play();
    }

    IEnumerator summonFallingProjectilesCoroutine() {
        for(int i = 0; i < fallProjectileCount; i++) {
            GameObject go = Instantiate(projectile_front, getRandomPointOfBox(fall_projectile_summon_range), Quaternion.identity);
            go.GetComponent<prefab_fish_legend_essence_prj>().Fire(projectFallSpeed);

            int layerIndex = animator.GetLayerIndex("Base Layer");
            bool isFightSuccess = animator.GetCurrentAnimatorStateInfo(layerIndex).IsName("fight_success");

            // The check follows the spawn, so the projectile created on the frame success is seen
            // has already been fired.
            if(isFightSuccess) {
                MyDebug.Log("Summon Falling Projectile Cancel");
                yield break;
            }

            // Example: 5 projectiles at 0.5 s apart take 2.5 s, counting the wait after the last
            // one.
            yield return new WaitForSeconds(fallProjectSummonOffsetTime);
        }
    }

    Vector3 getRandomPointOfBox(BoxCollider box) {
        Vector3 boxMin = box.bounds.min;
        Vector3 boxMax = box.bounds.max;

        // Bounds are a world-space axis-aligned box, and each axis is drawn independently.
        return new Vector3(Random.Range(boxMin.x, boxMax.x), Random.Range(boxMin.y, boxMax.y), Random.Range(boxMin.z, boxMax.z));
    }
}
