/*
 * Keeps one static instance that holds references to the scene's animation controllers, and finds
 * the ambient controller among its children on first access.
 */
using UnityEngine;

public class anim : MonoBehaviour
{
    public static anim ins;
    private anim_ambient _ambient;

    public anim_character character;
    public anim_fish fish;
    public anim_turret[] turret;
    public anim_ship ship;
    public anim_inven inven;
    public anim_skill skill;
    public anim_place place;
    public anim_particle particle;
    public anim_water water;
    public anim_pet pet;

    void Awake()
    {
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            // A second instance removes only this component, not its GameObject, so ins keeps
            // pointing at the first.
            Destroy(this);
        }
    }

    public anim_ambient ambient
    {
        get
        {
            if (_ambient == null)
            {
                _ambient = GetComponentInChildren<anim_ambient>();
            }

            return _ambient;
        }
    }
}
