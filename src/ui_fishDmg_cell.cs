/*
 * One floating damage number: Play places it, sets the text (yellow for crits) and restarts its
 * motion coroutine, which pops via the animator, drifts for the parent's time, then hands the cell
 * back to the parent's pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Candlelight.UI;

public class ui_fishDmg_cell : MonoBehaviour
{
    private ui_fishDmg _myParent;
    private ui_fishDmg myParent
    {
        get
        {
            // The owning ui_fishDmg is looked up among the parents once and cached.
            if (_myParent == null)
                _myParent = GetComponentInParent<ui_fishDmg>();
            return _myParent;
        }
    }

    public HyperText text_dmg;

    public Animator myAnim;

    private IEnumerator cor;

    public void Play(double dmg, Vector3 pos_start, bool isCrit)
    {
        transform.position = pos_start;
        if (!isCrit)
            text_dmg.text = stringFormat.bigNum_toString(dmg);
        else
            text_dmg.text = string.Format("<yellow>{0}</yellow>", stringFormat.bigNum_toString(dmg));
        // Stopping the old coroutine keeps a reused cell from running two motions at once.
        if (cor != null)
            StopCoroutine(cor);
        cor = IE_Play();
        StartCoroutine(cor);
    }
    
    private IEnumerator IE_Play()
    {
        // Vertical speed is the base plus a random extra, and horizontal speed is random within
        // plus or minus power_hor, so numbers fan out.
        float power_ver = myParent.power_ver + Random.Range(myParent.power_ver_min, myParent.power_ver_max);
        float power_hor = Random.Range(-myParent.power_hor, myParent.power_hor);
        float time = myParent.time;

        myAnim.SetBool("activated", true);

        // The 0.4-second pop is not counted in the drift time.
        yield return new WaitForSeconds(0.4f);

        myAnim.SetBool("activated", false);

        while (time > 0)
        {
            transform.position += new Vector3(power_hor, power_ver) * Time.deltaTime;
            yield return null;
            time -= Time.deltaTime;
        }

        myParent.Set_using_to_pool(this);
    }
}
