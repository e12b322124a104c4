/*
 * Scene-wide UI hub: one instance, reached through the static ins, holds the inspector references
 * to each UI section. The static Effect and FishDmg helpers forward to the matching section, so
 * callers need no reference of their own. Awake must have run before any static helper is called,
 * or ins is still null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ui : MonoBehaviour
{

    public static ui ins;
    public Animator myAnim;


    [Header("----Tab----")]
    public ui_global_tab tab_bottom;

    [Header("----Tab----")]
    public ui_center center;

    [Header("----Window----")]
    public ui_win window;

    [Header("----Popup----")]
    public ui_popup popup;

    [Header("----Alert----")]
    public ui_alert alert;

    [Header("----Effect----")]
    public ui_effect effect;

    [Header("----FishDmg----")]
    public ui_fishDmg fishDmg;

    [Header("----Loading----")]
    public ui_loading loading;

    [Header("----Warning----")]
    public ui_warning warning;


    //function

    private void Awake()
    {
        // The first instance becomes ins; a later one removes only this component, not its
        // GameObject.
        if (ins == null)
        {
            ins = this;
        }

        else
        {
            Destroy(this);
        }

        // The animator's "loaded" flag stays false until Initialized sets it, presumably once game
        // data is ready.
        myAnim.SetBool("loaded", false);
    }

    /// <summary>
    /// Flips the animator into the loaded state and clears "started", so call it once after loading
    /// finishes.
    /// </summary>
    public void Initialized()
    {
        myAnim.SetBool("loaded", true);
        myAnim.SetBool("started", false);
    }

    public static void Effect(data_item_element item, Vector3 pos_start, bool isWorldPos = false)
    {
        ins.effect.Play(item, pos_start, isWorldPos);
    }

    public static void Effect(data_skin_element skin, Vector3 pos_start, bool isWorldPos = false)
    {
        ins.effect.Play(skin, pos_start, isWorldPos);
    }

    public static void Effect(data_relic_element relic, int num, Vector3 pos_start, bool isWorldPos = false)
    {
        ins.effect.Play(relic, num, pos_start, isWorldPos);
    }

    public static void Effect(data_currency_element currency, double num, Vector3 pos_start, bool isWorldPos = false)
    {
        ins.effect.Play(currency, num, pos_start, isWorldPos);
    }

    public static void FishDmg(double dmg, bool isCrit)
    {
        ins.fishDmg.Play(dmg, isCrit);
    }

}
