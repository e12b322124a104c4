/*
 * Each frame shows the particle object only while the player is loaded, skill effects are on in
 * settings, and the assigned skill is on.
 */
using UnityEngine;

public class anim_character_skillEffect : MonoBehaviour {
    public data_skill_element skill;
    public GameObject particle;

    void Update()
    {
        if (!player.isLoaded || !addon.ins.setting.skill_effect)
        {
            if (particle.activeSelf)
            {
                particle.SetActive(false);
            }

            return;
        }

        particle.SetActive(player.ins.skill.dic[skill].isOn);
    }
}
