/*
 * Drives the fishing character. Each LateUpdate places the character at the ship's anchor plus a
 * roaming x offset, and stretches the rod line to the hooked fish or to a fixed point. Refresher
 * events reset the offset, show the rod line by game state, and swap rod, hat, hair and body skins
 * only when the selection changed. Anim_Play fires animator triggers named after the state enum;
 * idle starts a coroutine that wanders along x, and other states stop it and turn the character
 * toward the centre.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class anim_character : MonoBehaviour
{
    /// <summary>
    /// Anim_Play uses each member's name verbatim as an animator trigger, so a renamed member must
    /// match a trigger in the Animator Controller.
    /// </summary>
    public enum state
    {
        sleep,
        sleep_to_idle,
        idle,
        charge,
        shot,
        found,
        initiate_success,
        initiate_fail,
        fight,
        fight_success,
        fight_fail,
        done_success,
        done_fail,
        wait_to_idle
    }

    bool isFront;
    Vector3 euler_right = Vector3.zero;
    Vector3 euler_left = new Vector3(0, 180, 0);

    Vector3 offset = new Vector3();
    public Animator animator;
    /// <summary>
    /// The x that the roam coroutine walks the offset toward; Anim_Play pins it to the current x
    /// when leaving idle.
    /// </summary>
    float offset_target_x;
    public float roam_speed = 0.3f;
    IEnumerator cor_roam;

    data_skin_element skin_rod;
    data_skin_element skin_hat;
    data_skin_element skin_hair;
    data_skin_element skin_body;

    public SkinnedMeshRenderer rod_front;
    public SkinnedMeshRenderer rod_back;
    public SkinnedMeshRenderer body_front;
    public SkinnedMeshRenderer body_back;
    public Transform hat_parent;
    GameObject hat_object;
    prefab_hat hat_prefab;

    public LineRenderer rod_line;
    public Transform rod_position;
    public Vector3 rod_pos_base;

    ArrayList _rod_states;

    public ParticleSystem particle_lvUp;

    void Awake()
    {
        Refresher.Initiate.AddListener(Refresh_Init);
        Refresher.UI.AddListener(Refresh_UI);
        Refresher.Skin.AddListener(Refresh_Skin);
    }

    void LateUpdate()
    {
        if (!player.isLoaded)
        {
            return;
        }

        if(anim.ins == null)
        {
            return;
        }

        // Follows the ship anchor every frame so the character rides the ship's motion; LateUpdate
        // runs after the frame's Update calls have moved it.
        transform.position = anim.ins.ship.myObj_prefab.pos_character.transform.position + offset;

        if (rod_line.enabled)
        {
            rod_line.SetPosition(0, rod_position.position);

            // With no fish prefab, the line ends at the fixed world point rod_pos_base.
            if(anim.ins.fish.prefab != null)
            {
                rod_line.SetPosition(1, anim.ins.fish.prefab.pos_rod.position);
            }
            else
            {
                rod_line.SetPosition(1, rod_pos_base);
            }
        }
    }

    public void Set_Side(bool isFront)
    {
        // Only a real change reaches the hat, so repeated calls with the same side do nothing.
        if (this.isFront != isFront)
        {
            this.isFront = isFront;

            if (hat_prefab != null)
            {
                hat_prefab.Refresh_Side(isFront);
            }
        }
    }

    void LookAt(Vector3 target)
    {
        LookAt(target.x);
    }
    void LookAt(float target)
    {
        // Faces right when the target is at or right of the current offset, and left otherwise;
        // for example, offset.x 0.5 and target 0 faces left.
        transform.eulerAngles = target >= offset.x ? euler_right : euler_left;
    }

    public void Anim_Play(state animation)
    {
        animator.SetTrigger(animation.ToString());

        // The roam is restarted rather than resumed, so only one roam coroutine runs at a time.
        if (animation == state.idle)
        {
            if (cor_roam != null)
            {
                StopCoroutine(cor_roam);
            }
            cor_roam = IE_idle_roam();
            StartCoroutine(cor_roam);
        }
        else
        {
            if (cor_roam != null)
            {
                StopCoroutine(cor_roam);
                cor_roam = null;
            }
            // Freezes the target at the current x, so the next roam starts where the character
            // stopped; the character stays off-centre but faces toward x = 0.
            offset_target_x = offset.x;
            LookAt(0);
        }
    }

    public float Anim_Length
    {
        get
        {
            AnimatorClipInfo[] animinfo = animator.GetCurrentAnimatorClipInfo(0);
            return animinfo[0].clip.length;
        }
    }

    public void Anim_Set_tps(float num)
    {
        animator.SetFloat("tps", num);
    }

    public void Anim_Set_charge(float num)
    {
        animator.SetFloat("charge_rate", num);
    }

    void Refresh_Init()
    {
        offset_target_x = 0;
        offset = new Vector3();
    }
    IEnumerator IE_idle_roam()
    {
        offset_target_x = offset.x;

        while (true)
        {
            animator.SetBool("walk", false);
            yield return new WaitForSeconds(Random.Range(2f, 5f));
            offset_target_x = Random.Range(-1.6f, 1.6f);
            animator.SetBool("walk", true);
            LookAt(offset_target_x);

            // The direction is fixed once per walk, and the loop below clamps the last step so it
            // lands exactly on the target instead of overshooting.
            int dir = offset_target_x < offset.x ? -1 : 1;

            while (offset_target_x != offset.x)
            {
                float move = Time.deltaTime * roam_speed;

                // With roam_speed 0.3 at 60 fps, each frame moves 0.005, so a walk of 1.6 takes
                // about 320 frames.
                if (Mathf.Abs(offset_target_x - offset.x) > move)
                {
                    offset.x += dir * move;
                }
                else
                {
                    offset.x = offset_target_x;
                }
                yield return null;
            }
        }
    }

    void Refresh_Skin()
    {
        // Each slot is compared by reference with the cached element, so materials and the hat are
        // rebuilt only when the selection changed.
        if (skin_rod != player.ins.skin.selected[data_skin.Type.rod])
        {
            skin_rod = player.ins.skin.selected[data_skin.Type.rod];

            rod_front.material = skin_rod.material;
            rod_back.material = skin_rod.material;
        }

        if (skin_hat != player.ins.skin.selected[data_skin.Type.hat])
        {
            skin_hat = player.ins.skin.selected[data_skin.Type.hat];

            if (hat_object != null)
            {
                // The previous hat is destroyed before a new one is made; a hat element with no
                // prefab leaves the character without a hat.
                Destroy(hat_object);
            }

            if (skin_hat.prefab != null)
            {
                hat_object = Instantiate(skin_hat.prefab);
                hat_object.transform.SetParent(hat_parent);
                hat_object.transform.localPosition = Vector3.zero;
                hat_object.transform.localEulerAngles = Vector3.zero;

                hat_prefab = hat_object.GetComponent<prefab_hat>();
                hat_prefab.Refresh_Side(isFront);
            }
        }

        // Renderer.materials returns a copy, so edits go into these arrays and are written back
        // below; slot 1 holds hair and slot 2 the body.
        Material[] materials_front = body_front.materials;
        Material[] materials_back = body_back.materials;
        if (skin_hair != player.ins.skin.selected[data_skin.Type.hair])
        {
            skin_hair = player.ins.skin.selected[data_skin.Type.hair];
            materials_front[1] = skin_hair.material;
            materials_back[1] = skin_hair.material;
        }

        if (skin_body != player.ins.skin.selected[data_skin.Type.body])
        {
            skin_body = player.ins.skin.selected[data_skin.Type.body];
            materials_front[2] = skin_body.material;
            materials_back[2] = skin_body.material_sub;
        }

        body_front.materials = materials_front;
        body_back.materials = materials_back;
    }

    ArrayList rod_states
    {
        get
        {
            // Built once on first use; it lists the game states in which the rod line is drawn.
            if (_rod_states == null)
            {
                _rod_states = new ArrayList();
                _rod_states.Add(game.state.wait);
                _rod_states.Add(game.state.found);
                _rod_states.Add(game.state.fight);
                _rod_states.Add(game.state.fightDone);
                _rod_states.Add(game.state.initiate);
            }

            return _rod_states;
        }
    }

    void Refresh_UI()
    {
        rod_line.enabled = rod_states.Contains(game.ins.state_now);
    }
}
