/*
 * Shows a tutorial built from a prefab whose child objects are its pages, with a localized text
 * for each page. Open_Rank_Reached queues every tutorial for a reached rank, then advances the
 * popup queue. Open creates a fresh prefab instance, collects its pages and opens page 0.
 * Open_Page shows one page and its text, and sets the navigation buttons. Next and Before step the
 * page, and Close advances the queue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Candlelight.UI;

public class ui_popup_tutorial : MonoBehaviour
{
    public Transform Content;

    GameObject prefab;
    List<GameObject> prefab_pages;
    string code;

    int page_now;
    int page_cnt;

    public Button button_before;
    public GameObject button_next;
    public GameObject button_close;

    public HyperText text_title;
    public HyperText text_info;

    public Animator anim_prefab;
    public Animator anim_text;

    public void Open_Rank_Reached(int reached_rank)
    {
        List<data_tutorial_element> tutorials = data.ins.tutorial.Get_Reached_Rank_Tutorial(reached_rank);

        // A rank with no tutorials just moves on to the next popup.
        if(tutorials.Count == 0)
        {
            ui.ins.popup.Next();
            return;
        }

        // Each tutorial takes its own place in the popup queue right behind this one, in list
        // order; moving on opens the first.
        int at = 1;
        foreach(data_tutorial_element tutorial in tutorials)
        {
            // Each lambda captures its own tutorial, so each queued entry opens a different name.
            ui.ins.popup.list.Insert(at++, () => Open(tutorial.name));
        }
        ui.ins.popup.Next();
    }

    public void Open(string code)
    {
        gameObject.SetActive(true);

        this.code = code;

        GameObject _prefab = data.ins.tutorial.Get_Dic(code);

        // When a code has no prefab, the popup is skipped.
        if(_prefab == null)
        {
            ui.ins.popup.Next();
            return;
        }

        // The previous tutorial's instance is destroyed first, so only one instance stays under
        // Content.
        if (prefab != null) Destroy(prefab.gameObject);

        prefab = Instantiate(_prefab);
        prefab.transform.SetParent(Content, false);
        prefab.transform.localPosition = Vector3.zero;

        prefab_pages = new List<GameObject>();
        // Only direct children count as pages, in hierarchy order.
        foreach (Transform t in prefab.transform)
        {
            prefab_pages.Add(t.gameObject);
        }

        page_cnt = prefab_pages.Count;

        text_title.text = stringFormat.get_language(code);

        Open_Page(0);
    }

    void Open_Page(int no)
    {
        // Clamping keeps Next on the last page and Before on the first page from leaving the
        // range.
        no = Mathf.Clamp(no, 0, page_cnt - 1);

        // Text keys are the code plus a three-digit page number; code "abc" on page 2 uses
        // "abc_002".
        text_info.text = stringFormat.get_language(string.Format("{0}_{1:000}", code, no));

        // On the last page, the close button replaces the next button.
        button_next.SetActive(no < page_cnt - 1);
        button_close.SetActive(no >= page_cnt - 1);
        button_before.interactable = no > 0;

        anim_prefab.SetTrigger("play");
        anim_text.SetTrigger("play");

        for (int i = 0; i < page_cnt; i++)
        {
            prefab_pages[i].SetActive(i == no);
        }

        page_now = no;
    }

    public void Next()
    {
        Open_Page(page_now + 1);
    }

    public void Before()
    {
        Open_Page(page_now - 1);
    }

    public void Close()
    {
        ui.ins.popup.Next();
    }
}
