using UnityEngine;
using SimpleJSON_Ex;

/// <summary>
/// The user's save and its parts. The parts sit on this GameObject (turrets on its children) and
/// register on Refresher in their Awake, so the stored save is loaded in Start, after every Awake.
/// </summary>
public class player : MonoBehaviour
{
    public const string SAVE_KEY = "player";
    // The refiner's last migration step is below this, so a stamped save skips every step.
    public const float VERSION = 1.301f;

    public static player ins;
    public static bool isLoaded;

    public JSONNode json { get; private set; }

    public player_currency currency;
    public player_ship ship;
    public player_skill skill;
    public player_skin skin;
    public player_farm farm;
    public player_quest quest;
    public player_quest_group quest_group;
    public player_turret[] turret;
    public player_time time;
    public player_setting setting;
    public player_record record;
    public player_craft craft;
    public player_enhance enhance;
    public player_hidden hidden;
    public player_cutscene cutscene;
    public player_character character;
    public player_place place;
    public player_dimension dimension;
    public player_status status;
    public player_mastery mastery;
    public player_inven inven;
    public player_pet pet;
    public player_fish fish;
    public player_www www;
    public player_relic relic;
    public player_mail mail;
    public player_iap iap;

    void Awake()
    {
        ins = this;
        isLoaded = false;
        // A non-null root must exist before any part or the refiner indexes it.
        json = new JSONClass();
        currency = GetComponentInChildren<player_currency>();
        ship = GetComponentInChildren<player_ship>();
        skill = GetComponentInChildren<player_skill>();
        skin = GetComponentInChildren<player_skin>();
        farm = GetComponentInChildren<player_farm>();
        quest = GetComponentInChildren<player_quest>();
        quest_group = GetComponentInChildren<player_quest_group>();
        time = GetComponentInChildren<player_time>();
        setting = GetComponentInChildren<player_setting>();
        record = GetComponentInChildren<player_record>();
        craft = GetComponentInChildren<player_craft>();
        enhance = GetComponentInChildren<player_enhance>();
        hidden = GetComponentInChildren<player_hidden>();
        cutscene = GetComponentInChildren<player_cutscene>();
        character = GetComponentInChildren<player_character>();
        place = GetComponentInChildren<player_place>();
        dimension = GetComponentInChildren<player_dimension>();
        status = GetComponentInChildren<player_status>();
        mastery = GetComponentInChildren<player_mastery>();
        inven = GetComponentInChildren<player_inven>();
        pet = GetComponentInChildren<player_pet>();
        fish = GetComponentInChildren<player_fish>();
        www = GetComponentInChildren<player_www>();
        relic = GetComponentInChildren<player_relic>();
        mail = GetComponentInChildren<player_mail>();
        iap = GetComponentInChildren<player_iap>();
        // The four turrets sit on children in the order of their numbers 0..3.
        turret = GetComponentsInChildren<player_turret>();
    }

    void Start()
    {
        Load();
    }

    /// <summary>
    /// A stored save is migrated by the refiner; a new player starts from an empty tree. Dimension
    /// and character load first because other parts' Load handlers read them.
    /// </summary>
    void Load()
    {
        string saved = PlayerPrefs.GetString(SAVE_KEY, string.Empty);
        json = string.IsNullOrEmpty(saved) ? new JSONClass() : player_refiner.Refine(saved);
        Load_Tree();
    }

    /// <summary>
    /// A save from elsewhere (the cloud) replaces this one, loads the same way and is stored.
    /// </summary>
    public void Load_Json(string text)
    {
        json = player_refiner.Refine(text);
        Load_Tree();
        Save();
    }

    void Load_Tree()
    {
        dimension.Load();
        character.Load();
        Refresher.Load.Invoke();
        quest_group.tryInitialize();
        isLoaded = true;
        Refresher.Skin.Invoke();
        Refresher.Initiate.Invoke();
        Refresher.UI.Invoke();
        ui.ins.Initialized();
    }

    public void Save()
    {
        if (!isLoaded) return;
        Refresher.Save.Invoke();
        json["version"].AsFloat = VERSION;
        PlayerPrefs.SetString(SAVE_KEY, json.ToString());
        PlayerPrefs.Save();
    }

    public void saveEmail(string email)
    {
        json["setting"]["email"] = email;
        Save();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause) Save();
    }

    void OnApplicationQuit()
    {
        Save();
    }
}
