/*
 * Schedules one attack at a time. WaitAndAttack starts a coroutine only when none is pending. It
 * waits 3 to 8 seconds, sets fight_attack, and 0.2 seconds later launches 3 to 7 projectiles from
 * trans_pos.
 */
using UnityEngine;
using System.Collections;

public class prefab_fish_legend_mermaid : MonoBehaviour {
    public Animator anim;
    public Transform trans_pos;
    public GameObject prefab_projectile;
    private IEnumerator cor;
    public void WaitAndAttack() {
        if (cor == null) {
            cor = IE_WaitAndAttack();
            StartCoroutine(cor);
        }
    }
    private IEnumerator IE_WaitAndAttack() {
        yield return new WaitForSeconds(Random.Range(3f, 8f));
        anim.SetTrigger("fight_attack");
        yield return new WaitForSeconds(0.2f);
        int projectile_Count = Random.Range(3, 8);
        // Target is one unit back from trans_pos, moved to x 0.
        Vector3 target = trans_pos.position + Vector3.back; target.x = 0;
        for (int i=0;i<projectile_Count;i++)
        {
            GameObject go = Instantiate(prefab_projectile);
            go.transform.position = trans_pos.position;
            // Scatter lies within 5 in x and 2.5 in y around the target; z is unchanged.
            Vector3 rand = Random.insideUnitCircle * 5; rand.y *= 0.5f;
            go.GetComponent<prefab_fish_legend_mermaid_prj>().Play(rand + target);
        }
        // Clearing the handle lets the next WaitAndAttack start a new attack.
        cor = null;
    }
}
