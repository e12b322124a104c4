/*
 * Skin browser window with one tab per skin type, a pooled grid of cells for the current type, and
 * a total stats line. Switching to a type whose stat can't be used yet is refused with an alert.
 * Each refresh sets the tab states, rebuilds the cell list and rewrites the totals. The type field
 * keeps its value across disables, so reopening the window restores the last tab.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ui_win_skin : ui_win_base
{
    public Text text_info;
    SimplePool<data_skin_element> pool;
    public GameObject cell_prefab;
    public Transform cell_parent;
	public CanvasGroup cell_parent_canvas;
    public List<Button> buttons = new List<Button>();

    data_skin.Type type = data_skin.Type.hat;
    void Awake()
    {
        pool = new SimplePool<data_skin_element>(cell_prefab, cell_parent, false);
    }
    void OnEnable()
    {
        Refresher.UI.AddListener(Refresh_UI);
        if (player.isLoaded)
        {
            // Rechecks the remembered type. If it is now locked, the alert shows and the previous
            // type is kept.
            Set_Type(type);
            Refresh_UI();
        }
    }
    void OnDisable()
    {
        Refresher.UI.RemoveListener(Refresh_UI);
    }

    #region set_Type
    /// <summary>
    /// Integer overload for UI bindings, which casts the number straight to the enum.
    /// </summary>
    public void Set_Type(int num)
    {
        Set_Type((data_skin.Type)num);
    }
    public void Set_Type(data_skin.Type type)
    {
        if (!player.ins.skin.Get_Stat(type).canUse())
        {
            ui.ins.alert.alert("alert_skin_notyet",true);
            return;
        }
        this.type = type;
        sound.ins.Play_Sfx("sfx_paper_pos");
        Refresh_UI();
    }
    #endregion

    void Refresh_UI()
    {
        //set button
        int index = (int)type;
        // Buttons map to types by list index, and the button at the current type's index becomes
        // non-interactable to mark the selected tab.
        for (int i = buttons.Count, j = 0; j < i; j++) {
            buttons[j].interactable = index != j;
            CanvasGroup cg = buttons[j].GetComponent<CanvasGroup>();
            if(cg != null)
            {
                // A locked type's tab fades to 0.1 alpha and its CanvasGroup stops taking input.
                if (player.ins.skin.Get_Stat((data_skin.Type)j).canUse())
                {
                    cg.alpha = 1;
                    cg.interactable = true;
                }
                else
                {
                    cg.alpha = 0.1f;
                    cg.interactable = false;
                }
            }
        }

        // Descending order on a bool puts owned skins (true) first, then ties are sorted by name.
        List<data_skin_element> list = data.ins.skin.list.Where(el => el.type == type).OrderByDescending(el => player.ins.skin.dic[type].Contains(el)).ThenBy(el=>el.name).ToList();

        pool.Use_withList(list);

        text_info.text = stringFormat.get_language("total") + " : ";
        text_info.text += player.ins.skin.Get_Stat(type).multSum_toString();
    }

    /// <summary>
    /// Stops any fade already running so two coroutines never raise alpha together.
    /// </summary>
    void Refresh_Parent()
    {
		if(cor != null)
		{
			StopCoroutine(cor);
		}
		cor = IE_Refresh_Parent();
		StartCoroutine(cor);
    }
    IEnumerator cor = null;
    IEnumerator IE_Refresh_Parent()
    {
        cell_parent_canvas.alpha = 0;
        yield return new WaitForSeconds(0.1f);
        // After a 0.1 s hidden delay, alpha rises by 3 per second, so the fade to full takes about
        // a third of a second.
        while (cell_parent_canvas.alpha < 1)
        {
            yield return null;
            cell_parent_canvas.alpha += Time.deltaTime * 3;
        }
    }
}
