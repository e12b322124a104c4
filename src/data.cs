/*
 * Holds every static game data table for the scene as a singleton. Awake fills each table from its
 * resources in a fixed sequence. Each table is created with the component, but its contents exist
 * only after Awake has run. rank_unlock_info is read from a component on the same GameObject
 * rather than loaded from resources.
 */
using UnityEngine;

class data : MonoBehaviour
{
    /// <summary>
    /// Other data classes, for example data_craft_element_farm, reach the farm table through this
    /// static instance.
    /// </summary>
    public static data ins;
    public data_setting setting;
    [HideInInspector]
    public data_rank_unlock_info_holder rank_unlock_info; // not scriptable object yet

    public data_place place = new data_place();
    public data_fish fish = new data_fish();
    public data_item item = new data_item();
    public data_skin skin = new data_skin();
    public data_skill skill = new data_skill();
    public data_currency currecny = new data_currency();
    public data_record record = new data_record();
    public data_sprite sprite = new data_sprite();
    public data_tutorial tutorial = new data_tutorial();
    public data_mastery mastery = new data_mastery();
    public data_quest quest = new data_quest();
    public data_npc npc = new data_npc();
    public data_hidden hidden = new data_hidden();
    public data_craft craft = new data_craft();
    public data_farm farm = new data_farm();
    public data_iap iap = new data_iap();
    public data_cutscene cutscene = new data_cutscene();
    public data_events events = new data_events();
    public data_relic relic = new data_relic();
    public data_enhance enhance = new data_enhance();

    void Awake()
    {
        // A duplicate destroys only this component, not its GameObject.
        if (ins == null) ins = this;
        else Destroy(this);

        // This is null when no such component is on the same GameObject.
        rank_unlock_info = GetComponent<data_rank_unlock_info_holder>();

        // The dictionary-backed tables are built with Set_Dic, and the list-backed ones with Load
        // or LoadAll. A table used before its call here has nothing loaded.
        currecny.Set_Dic();
        skill.Set_Dic();
        record.Set_Dic();
        place.Set_Dic();
        fish.Set_Dic();
        item.Load();
        sprite.Set_Dic();
        tutorial.Set_Dic();
        mastery.Set_Dic();
        quest.Set_Dic();
        npc.Set_Dic();
        hidden.LoadAll();
        craft.LoadAll();
        farm.LoadAll();
        iap.LoadAll();
        cutscene.LoadAll();
        events.LoadAll();
        relic.LoadAll();
        enhance.LoadAll();
    }
}
