/*
 * Shows an animated level counter, with the reward list for the "fish_infinite_000" entry beneath
 * it. Open stores the starting level and rebuilds the reward cells. It stops any counter still
 * running and sets lv_now to the start. If the target is higher, it starts IE_Play, which raises
 * lv_now a little each frame. The reward cells read lv_origin when they are built and watch lv_now
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ui_popup_infinite : MonoBehaviour
{
    public Text text_lv;

    public SimplePool<data_fish_infinite_element.LvRewardPair> pool;

    public Transform pool_parent;
    public GameObject pool_prefab;

    public int lv_origin
    {
        get;
        private set;
    }

    private int lv_target;

    void Awake()
    {
        pool = new SimplePool<data_fish_infinite_element.LvRewardPair>(pool_prefab, pool_parent, false);
        pool.Use_withList((data.ins.fish.dic["fish_infinite_000"] as data_fish_infinite_element).reward_list);
    }

    public void Open(int lv_origin, int lv_target)
    {
        // This must be set before the pool is refilled at the lines below, because the rebuilt
        // reward cells read lv_origin to decide which rewards were already earned.
        this.lv_origin = lv_origin;

        gameObject.SetActive(true);

        pool.Destroy_All();
        pool.Use_withList((data.ins.fish.dic["fish_infinite_000"] as data_fish_infinite_element).reward_list);

        // Stopping the earlier run keeps two coroutines from writing lv_now and the text at the
        // same time.
        if (cor != null)
        {
            StopCoroutine(cor);
            cor = null;
        }
        lv_now = lv_origin;

        // When the target is not above the start, nothing animates and the start level is shown at
        // once.
        if (lv_target <= lv_now)
        {
            this.lv_target = lv_now;
            text_lv.text = lv_now.ToString();
        }
        else
        {
            this.lv_target = lv_target;
            cor = IE_Play();
            StartCoroutine(cor);
        }
    }

    public int lv_now
    {
        get;
        private set;
    }

    IEnumerator cor;

    IEnumerator IE_Play()
    {
        Debug.Log("Now : " + lv_now + ", Target : " + lv_target);
        float lv_now_float = lv_now;
        while (lv_now < lv_target)
        {
            yield return null;
            // Each frame closes a share of the gap equal to deltaTime times 3. For example, going
            // from 10 to 20 at a deltaTime of 0.016 moves the value to 10.48, and the shown level
            // stays 10 because of truncation.
            lv_now_float = Mathf.Lerp(lv_now_float, lv_target, Time.deltaTime * 3f);

            // Lerp only approaches the target. Snapping to it within 0.1 lets the truncated lv_now
            // reach lv_target, which ends the loop.
            if (lv_target - lv_now_float <= 0.1f)
            {
                lv_now_float = lv_target;
            }

            lv_now = (int)lv_now_float;
            text_lv.text = lv_now.ToString();

            Debug.Log("Lv_Now_Float : " + lv_now_float);
        }
    }
}
