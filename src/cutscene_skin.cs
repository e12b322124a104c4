/*
 * Dresses a cutscene in the player's selected skins. At Start it spawns the ship, mounts the
 * inventory and skill pieces on the ship's points, applies rod, hat, hair and body looks, spawns
 * turrets and recolours the pet. Set_Ship must run first, because later steps parent onto points
 * of its prefab_ship. Each LateUpdate then makes the character, pet and turret anchors follow the
 * ship, and copies the ambient sky colour to the camera background. Spawned objects go on layer
 * 11.
 */
using UnityEngine;

public class cutscene_skin : MonoBehaviour {
    prefab_ship ship_info;
    public SkinnedMeshRenderer rod_front;
    public SkinnedMeshRenderer rod_back;
    public SkinnedMeshRenderer body_front;
    public SkinnedMeshRenderer body_back;

    public Transform hat_parent;

    public Transform pos_character;
    public Transform pos_pet;
    public Transform[] pos_turrets;

    Vector3 offset_character;
    Vector3 offset_pet;

    public Camera mainCam;

    /// <summary>
    /// Only the x of each starting anchor position is kept as an offset. Without player.ins,
    /// nothing is spawned and ship_info stays null, so LateUpdate returns early.
    /// </summary>
    void Start () {
        offset_pet = Vector3.zero;
        offset_pet.x = pos_pet.position.x;

        offset_character = Vector3.zero;
        offset_character.x = pos_character.position.x;


        if(player.ins == null)
        {
            return;
        }

        Set_Ship ();
        Set_inven();
        Set_skill();
        Set_character();
        Set_turret();
        Set_pet();
    }

    void Set_Ship () {
        data_skin_element ship = player.ins.skin.selected[data_skin.Type.ship];
        GameObject ship_obj = Instantiate(ship.prefab);
        // Passing true includes inactive children, and the root is in the result as well, so the
        // whole hierarchy ends up on layer 11.
        Transform[] all = ship_obj.GetComponentsInChildren<Transform>(true);

        ship_obj.layer = 11;
        foreach (Transform child in all)
            child.gameObject.layer = 11;

        ship_obj.transform.parent = transform;
        ship_obj.transform.localPosition = Vector3.zero;
        // ship_info must be set here before Set_inven, Set_skill and LateUpdate read it.
        ship_info = ship_obj.GetComponent<prefab_ship>();
    }

    void Set_inven () {
        data_skin_element inven = player.ins.skin.selected[data_skin.Type.inven];
        GameObject inven_obj = Instantiate(inven.prefab);
        Transform[] all = inven_obj.GetComponentsInChildren<Transform>(true);

        inven_obj.layer = 11;
        foreach (Transform child in all)
            child.gameObject.layer = 11;

        inven_obj.transform.parent = ship_info.pos_inven;
        inven_obj.transform.localPosition = Vector3.zero;
    }

    void Set_skill () {
        data_skin_element skill = player.ins.skin.selected[data_skin.Type.skill];
        GameObject skill_obj = Instantiate(skill.prefab);
        Transform[] all = skill_obj.GetComponentsInChildren<Transform>(true);

        skill_obj.layer = 11;
        foreach (Transform child in all)
            child.gameObject.layer = 11;

        skill_obj.transform.parent = ship_info.pos_skill;
        skill_obj.transform.localPosition = Vector3.zero;
    }

    void Set_turret () {
        // One turret is spawned per entry in player.ins.turret. Indexes 0 to 3 pick turret_00 to
        // turret_03, and any higher index keeps the turret_00 skin. pos_turrets and the turret
        // settings still need an entry for each index.
        int len = player.ins.turret.Length;
        for (int i = 0; i < len; i++) {
            data_skin.Type type = data_skin.Type.turret_00;
            switch (i) {
                case 0 :
                    type = data_skin.Type.turret_00;
                    break;
                case 1 :
                    type = data_skin.Type.turret_01;
                    break;
                case 2 :
                    type = data_skin.Type.turret_02;
                    break;
                case 3 :
                    type = data_skin.Type.turret_03;
                    break;
            }
            data_skin_element turret = player.ins.skin.selected[type];
            GameObject turret_obj = Instantiate(turret.prefab);
            Transform[] all = turret_obj.GetComponentsInChildren<Transform>(true);

            turret_obj.layer = 11;
            foreach (Transform child in all)
                child.gameObject.layer = 11;

            turret_obj.transform.parent = pos_turrets[i];
            turret_obj.transform.localPosition = Vector3.zero;

            // The turret animates as active only when the base rank reaches that slot's need_rank;
            // for example, rank 5 against a need of 3 passes.
            turret_obj.GetComponent<prefab_turret>().Anim_activate(player.ins.character.base_rank >= data.ins.setting.turret[i].need_rank);
        }
    }

    void Set_pet () {
        // Nothing is spawned for the pet. Every renderer under pos_pet, including inactive ones,
        // gets the pet material.
        Renderer[] all = pos_pet.GetComponentsInChildren<Renderer>(true);

        data_skin_element pet = player.ins.skin.selected[data_skin.Type.pet];
        int len = all.Length;
        for ( int i = 0; i < len; i++ ) {
            all[i].material = pet.material;
        }
    }

    void Set_character () {
        data_skin_element rod = player.ins.skin.selected[data_skin.Type.rod];
        rod_front.material = rod.material;
        rod_back.material = rod.material;

        data_skin_element hat = player.ins.skin.selected[data_skin.Type.hat];
        // A null hat prefab means no hat. Only the hat root and its front and back objects are
        // moved to layer 11.
        if(hat.prefab != null)
        {
            GameObject hat_obj = Instantiate(hat.prefab);
            hat_obj.layer = 11;

            hat_obj.transform.SetParent(hat_parent);
            hat_obj.transform.localPosition = Vector3.zero;
            hat_obj.transform.localEulerAngles = Vector3.zero;

            prefab_hat p_h = hat_obj.GetComponent<prefab_hat>();
            p_h.Refresh_Side(true);
            p_h.front.layer = 11;
            p_h.back.layer = 11;


        }

        // Unity's materials property returns a copy of the array, so the edits only take effect
        // when the arrays are assigned back. Slot 1 holds hair and slot 2 holds body, with the
        // back using material_sub, so each renderer needs at least three slots.
        Material[] materials_front = body_front.materials;
        Material[] materials_back = body_back.materials;

        data_skin_element hair = player.ins.skin.selected[data_skin.Type.hair];
        materials_front[1] = hair.material;
        materials_back[1] = hair.material;

        data_skin_element body = player.ins.skin.selected[data_skin.Type.body];
        materials_front[2] = body.material;
        materials_back[2] = body.material_sub;

        body_front.materials = materials_front;
        body_back.materials = materials_back;
    }

    /// <summary>
    /// The character and pet both follow the ship's character point, separated only by their x
    /// offsets. For example, with the point at x = 2 and a pet offset of 1.5, the pet anchor sits
    /// at x = 3.5. The ship needs at least as many turret points as pos_turrets.
    /// </summary>
    void LateUpdate () {
        if (ship_info == null) {
            return;
        }

        pos_character.position = ship_info.pos_character.transform.position + offset_character;
        pos_pet.position = ship_info.pos_character.transform.position + offset_pet;


        int len = pos_turrets.Length;
        for ( int i = 0; i < len; i++ ) {
            pos_turrets[i].position = ship_info.pos_turret[i].transform.position;
        }

        mainCam.backgroundColor = Ambient_Controller.ins.color_sky;
    }
}
