/*
 * A mermaid projectile in three phases. It grows toward full scale while easing to the position
 * passed to Play. It then chases the character, and on arrival it takes 1 off time_left during
 * fight and spawns an explosion particle. Last, it shrinks away. A click skips straight to
 * shrinking.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine.EventSystems;

public class prefab_fish_legend_mermaid_prj : MonoBehaviour, IPointerClickHandler {
    public GameObject onExplodeParticle;
    bool reached, destroy;

    Vector3 randomPos;
    public void Play(Vector3 randomPos) {
        this.randomPos = randomPos;
    }
    void Update()
    {
        if(destroy)
        {
             // Lerp only approaches zero, so the 0.01 cut-off is what ends it.
             transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, Time.deltaTime * 10);
             if(transform.localScale.x <= 0.01f)
                Destroy(this.gameObject);
        }
        else if(!reached)
        {
            if(transform.localScale.x<1)
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * 6);
            // Each frame covers a fraction of the remaining gap, so getting within 0.01 takes many
            // frames.
            transform.position = Vector3.Lerp(transform.position, randomPos, Time.deltaTime * 3);
            if (Vector3.Distance(transform.position, randomPos) < 0.01f)
                reached = true;
        } else
        {
            // Follows the character's current position, read again each frame through anim.ins.
            transform.position = Vector3.Lerp(transform.position, anim.ins.character.transform.position, Time.deltaTime * 3);
            if (Vector3.Distance(transform.position, anim.ins.character.transform.position) < 0.5f)
            {
                // Outside fight, arrival costs no time but still explodes.
                if (game.ins.state_now == game.state.fight)
                    game.ins.time_left -= 1;

                Instantiate(onExplodeParticle, transform.position, Quaternion.identity);
                destroy = true;
            }
                
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        destroy = true;
    }
}
