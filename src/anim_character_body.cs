/*
 * Tells the character animator which side is shown: enabling this object selects the front, and
 * disabling it selects the back.
 */
using UnityEngine;

public class anim_character_body : MonoBehaviour
{
    public anim_character my_Anim;

    void OnEnable()
    {
        if (my_Anim != null)
        {
            my_Anim.Set_Side(true);
        }
    }

    void OnDisable()
    {
        if (my_Anim != null)
        {
            my_Anim.Set_Side(false);
        }
    }
}
