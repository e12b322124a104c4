using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Queue of popups shown one at a time: Add_* queues one, and Next closes the one showing and
/// opens the following. The popups are children of this object.
/// </summary>
public class ui_popup : MonoBehaviour
{
    public enum State { none, isNew, isUp }

    public List<Action> list = new List<Action>();

    ui_popup_tutorial tutorial;
    ui_popup_fish fish;
    ui_popup_journal journal;
    ui_popup_quest quest;
    ui_popup_skin skin;
    ui_popup_preview preview;
    ui_popup_legend legend;
    ui_popup_lv lv;
    ui_popup_rank rank;
    ui_popup_parallel parallel;
    public ui_popup_infinite infinite { get; private set; }

    void Awake()
    {
        tutorial = GetComponentInChildren<ui_popup_tutorial>(true);
        fish = GetComponentInChildren<ui_popup_fish>(true);
        journal = GetComponentInChildren<ui_popup_journal>(true);
        quest = GetComponentInChildren<ui_popup_quest>(true);
        skin = GetComponentInChildren<ui_popup_skin>(true);
        preview = GetComponentInChildren<ui_popup_preview>(true);
        legend = GetComponentInChildren<ui_popup_legend>(true);
        lv = GetComponentInChildren<ui_popup_lv>(true);
        rank = GetComponentInChildren<ui_popup_rank>(true);
        parallel = GetComponentInChildren<ui_popup_parallel>(true);
        infinite = GetComponentInChildren<ui_popup_infinite>(true);
    }

    public void Add_tutorial(string code) { Add(() => tutorial.Open(code)); }

    public void Add_Fish(data_fish_element fish, State state, int lv) { Add(() => this.fish.Open(fish, state, lv)); }

    /// <summary>
    /// Journal quests open the journal; the others the quest popup.
    /// </summary>
    public void Add_Quest(data_quest_element quest, State state)
    {
        Add(() =>
        {
            if (quest.info_type == data_quest.Type.journal) journal.Open(quest, state);
            else this.quest.Open(quest, state);
        });
    }

    public void Add_Skin(data_skin_element skin, ui_popup_skin.State state) { Add(() => this.skin.Open(skin, state)); }

    /// <summary>
    /// From the popup showing: the preview comes next, then the popup showing again.
    /// </summary>
    public void Add_Preview(data_skin_element skin)
    {
        list.Insert(1, () => preview.Open(skin));
        list.Insert(2, list[0]);
        Next();
    }

    public void Add_Lv(int lv) { Add(() => this.lv.Open(lv)); }

    /// <summary>
    /// The rank popup, then the tutorials that the rank unlocks.
    /// </summary>
    public void Add_Rank(int rank)
    {
        Add(() => this.rank.Open(rank));
        Add(() => tutorial.Open_Rank_Reached(rank));
    }

    public void Add_Legend(double num_amber, Vector3 effect_pos) { Add(() => legend.Open(num_amber, effect_pos)); }

    public void Add_Infinite(int lv_origin, int lv_target) { Add(() => infinite.Open(lv_origin, lv_target)); }

    public void Add_Parallel(int difficulty) { Add(() => parallel.Open(difficulty)); }

    void Add(Action open)
    {
        list.Add(open);
        if (list.Count == 1) open();
    }

    public void Next()
    {
        if (list.Count > 0) list.RemoveAt(0);
        foreach (Transform t in transform) t.gameObject.SetActive(false);
        if (list.Count > 0) list[0]();
    }
}
