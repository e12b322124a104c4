/*
 * Sets the emission colour of boss 039's leg renderers: idle paints both sides color_idle, and
 * attack resets both sides before lighting only the attacking one.
 */
using UnityEngine;

/// <summary>
/// Lights the attacking leg of boss 039 so the player sees which one to tap.
/// </summary>
public class boss_039_emissive_manager : MonoBehaviour
{
    public Renderer[] renderers_left = new Renderer[0];
    public Renderer[] renderers_right = new Renderer[0];
    public Color color_idle = Color.black;
    public Color color_attack = new Color(1f, 0f, 0f);

    public void setupIdleEmissive()
    {
        Set(renderers_left, color_idle);
        Set(renderers_right, color_idle);
    }

    public void setupAttackEmissive(Boss_039_Attack_Type attackType)
    {
        // Resetting first keeps the other leg from staying lit from an earlier attack.
        setupIdleEmissive();
        // Any attack type other than Attack_Left lights the right leg.
        Set(attackType == Boss_039_Attack_Type.Attack_Left ? renderers_left : renderers_right, color_attack);
    }

    void Set(Renderer[] renderers, Color color)
    {
        foreach (Renderer r in renderers) r.material.SetColor("_EmissionColor", color);
    }
}
