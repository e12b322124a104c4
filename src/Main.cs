/*
 * Builds the whole game from code on the first Main to wake. Every root is created inactive, so
 * none of its components' Awake runs while components are added. Each root is then filled with
 * named children, prefab templates and fixed settings. Wire fills the object references each
 * component expects, and the roots are switched on in a fixed order. The data root is the
 * exception: it is woken first because later steps read data.ins. Once the player's save reports
 * loaded, a coroutine starts the add-ons and builds the shop buttons, which need loaded data.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The program's start, playing the first scene: builds the game's root objects inactive, wires the
/// references a scene would hold, then activates them in the order the code needs.
/// </summary>
public class Main : MonoBehaviour
{
    /// <summary>
    /// Set by the first Main to wake. A later Main destroys only its own component, not its
    /// GameObject, and returns before building anything, so the game is never built twice.
    /// </summary>
    public static Main ins;
    public BuildOption BuildOptions = new BuildOption();

    [Serializable]
    public class BuildOption
    {
        /// <summary>
        /// Read once, when Main is constructed. An unset variable or any value other than exactly
        /// "1" gives false.
        /// </summary>
        public bool TesterMod = Environment.GetEnvironmentVariable("TESTER_MOD") == "1"; // a tester build: TESTER_MOD=1
        public string Version = "1.0.0";
    }

    /// <summary>
    /// Created by Root but never placed in the activation list, so it stays inactive for the whole
    /// run. P parents templates under it, and Wire still visits them because it includes inactive
    /// children.
    /// </summary>
    GameObject prefabs;

    /// <summary>
    /// The order below matters. The data root must be awake before anything reads data.ins, the
    /// player root must exist before Ui binds buttons to its methods, and every reference must be
    /// wired before any root other than data is activated.
    /// </summary>
    void Awake()
    {
        if (ins == null) ins = this;
        else { Destroy(this); return; }

        // Prefab assets: active templates under a root that never wakes, so clones come out active.
        prefabs = Root("prefabs");

        // data first: everything after reads data.ins, and scene asset references come from it.
        GameObject d = Root("data", typeof(data), typeof(data_rank_unlock_info_holder));
        data dt = d.GetComponent<data>();
        dt.setting = Resources.Load<data_setting>("SO/setting");
        // Each non-empty line of the text asset names one sprite under Sprite/. Trim drops a
        // trailing \r, so "a\r\nb" loads Sprite/a and then Sprite/b. List positions follow the
        // line order.
        dt.sprite.list = Resources.Load<TextAsset>("SO/sprite").text.Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Select(n => Resources.Load<Sprite>("Sprite/" + n.Trim())).ToList();
        // Activating here runs the data components' Awake at once, while every other root is still
        // unbuilt.
        d.SetActive(true);

        GameObject so = Root("sound", typeof(sound));
        GameObject gm = Root("godmod", typeof(godmod));
        GameObject ad = Root("addon", typeof(addon), typeof(addon_sendbird), typeof(addon_url), typeof(addon_admob), typeof(addon_gc),
            typeof(addon_igaworks), typeof(addon_tapjoy), typeof(addon_unity_analytics), typeof(addon_fontchanger), typeof(addon_setting),
            typeof(addon_social), typeof(addon_www), typeof(addon_ralvaren), typeof(addon_iap), typeof(addon_ads), typeof(addon_iap_xsolla_ralvaren));
        ad.GetComponent<addon_sendbird>().list_message_max = 100;

        GameObject g = Root("game", typeof(game), typeof(game_character), typeof(game_automove), typeof(game_sonar), typeof(game_fish_legend),
            typeof(game_fish_infinite), typeof(game_helper), typeof(game_balloon), typeof(game_input_touch), typeof(game_input_esc));
        game_helper gh = g.GetComponent<game_helper>();
        var tuto = data.ins.tutorial.dic;
        // The helper's four tutorials are looked up by fixed key in the tutorial table.
        gh.tuto_charge_low = tuto["tutorial_charge_low"];
        gh.tuto_hard = tuto["tutorial_hard"];
        gh.tuto_autoFail = tuto["tutorial_autoFail"];
        gh.tuto_needMove = tuto["tutorial_needMove"];
        // the balloon flies in from the left, roams over the sea, and leaves to the right
        game_balloon gb = g.GetComponent<game_balloon>();
        // Positions along x: the balloon enters at -10, roams between -3 and 3, and exits at 10.
        gb.pos_start = -10f; gb.pos_roam_min = -3f; gb.pos_roam_max = 3f; gb.pos_end = 10f;
        gb.icons = new[] { Kid(g, "icon_gold"), Kid(g, "icon_mana") }; // by game_balloon.State

        GameObject p = Root("player", typeof(player_currency), typeof(player_ship), typeof(player_skill), typeof(player_skin), typeof(player_farm),
            typeof(player_quest), typeof(player_quest_group), typeof(player_time), typeof(player_setting), typeof(player_record),
            typeof(player_craft), typeof(player_enhance), typeof(player_hidden), typeof(player_cutscene), typeof(player_character),
            typeof(player_place), typeof(player_dimension), typeof(player_status), typeof(player_mastery), typeof(player_inven),
            typeof(player_pet), typeof(player_fish), typeof(player_www), typeof(player_relic), typeof(player_mail), typeof(player_iap));
        // The first quest group in the data list becomes the one a new player starts with.
        p.GetComponent<player_quest_group>().initial_quest_group = data.ins.quest.quest_group_list[0];
        // One stat per skin type, in enum order, each built with 0.05f. player_inven reads the
        // inven type's multSum from these stats.
        p.GetComponent<player_skin>().stats = Enum.GetValues(typeof(data_skin.Type)).Cast<data_skin.Type>().Select(x => new player_skin_stat(x, 0.05f)).ToList();

        GameObject an = Root("anim", typeof(anim));
        // Kids drops the "anim_" prefix, so anim_character ends up on a child named "character".
        Kids(an, "anim_", typeof(anim_character), typeof(anim_fish), typeof(anim_ship), typeof(anim_inven), typeof(anim_skill),
            typeof(anim_place), typeof(anim_particle), typeof(anim_water), typeof(anim_pet), typeof(anim_ambient));
        // Turret slots 0 to 3. Each slot gets a player part, a game part and an anim part, each on
        // a child named turret_<i> under its own root, so the same index names all three.
        for (int i = 0; i < 4; i++)
        {
            // Ser sets "no" by name through reflection. The value is boxed as an ObscuredInt so
            // its type matches the field. turret_00 + i is the enum value i steps after turret_00,
            // so the four turret skin types must stay consecutive in the enum.
            Ser<player_turret>(Kid(p, "turret_" + i, typeof(player_turret)), "no", (ObscuredInt)i).skinType = data_skin.Type.turret_00 + i;
            Ser<game_turret>(Kid(g, "turret_" + i, typeof(game_turret)), "no", (ObscuredInt)i);
            anim_turret at = Kid<anim_turret>(an, "turret_" + i);
            at.no = i;
            at.type = data_skin.Type.turret_00 + i;
        }
        p.AddComponent<player>(); // last on its object: its parts are in place before it wakes
        // Three template objects named particle_0 to particle_2, each given a ParticleSystem and
        // parked under the prefab root.
        an.GetComponentInChildren<anim_particle>(true).prefabs = Enumerable.Range(0, 3).Select(i => P(new GameObject("particle_" + i), typeof(ParticleSystem))).ToList();
        anim_character ach = an.GetComponentInChildren<anim_character>(true);
        // the body meshes hold three material slots (body, hair, outfit)
        ach.body_front.sharedMaterials = ach.body_back.sharedMaterials = new[] { new Material(), new Material(), new Material() };
        anim_place apl = an.GetComponentInChildren<anim_place>(true);
        // a place slides in from the left to the centre, and out to the right when the ship leaves
        apl.pos_start = Vector3.right * -10f;
        apl.pos_end = Vector3.right * 10f;
        apl.speed_move = 5f;
        apl.speed_scale = 1f;
        // three water tiles, each a renderer whose material follows the water quality setting
        anim_water aw = an.GetComponentInChildren<anim_water>(true);
        // The tiles are created as children of the water object. waters_renderer is built from the
        // same list, so entry i of both lists is the same tile.
        aw.waters = Enumerable.Range(0, 3).Select(i => Kid(aw.gameObject, "water_" + i, typeof(SkinnedMeshRenderer)).transform).ToList();
        aw.waters_renderer = aw.waters.Select(t => t.GetComponent<SkinnedMeshRenderer>()).ToList();
        aw.water_offset = 10f;
        aw.speed = 2f;

        GameObject mp = Root("map", typeof(map));
        map m = mp.GetComponent<map>();
        // P moves the map's template objects under the prefab root and adds the component its
        // spawner looks up on the clones.
        P(m.prefab_map_place, typeof(prefab_map_place));
        P(m.prefab_map_hidden, typeof(prefab_map_hidden));
        Kid(mp, "map_player", typeof(LineRenderer), typeof(map_player));

        // Built after the player root, because its upgrade buttons bind to methods on player
        // components and on the turret children created above.
        GameObject u = Ui(p);

        GameObject c = Root("cam", typeof(cam), typeof(cam_screensaver), typeof(cam_wideshot));
        cam cm = c.GetComponent<cam>();
        foreach (string n in new[] { "Camera_Main", "Camera_UI", "Camera_Map", "Camera_Admob" }) Kid(c, n, typeof(Camera));
        // The tag lets Unity's Camera.main find this camera.
        c.transform.Find("Camera_Main").gameObject.tag = "MainCamera";
        // Only the main camera's transform is listed as a game camera position.
        Kid<cam_game>(c, "game").pos_cam = new[] { c.transform.Find("Camera_Main") };
        cam_map cmp = Kid<cam_map>(c, "map");
        cmp.gameObject.SetActive(false); // main mode hides the map view
        cmp.move_speed = cmp.move_margin = 1f;
        // the map's background panels, one per rank that opens its places; the map view lies 1000 to the right
        foreach (var grp in data.ins.place.list.GroupBy(x => (int)x.rank))
        {
            map_background mb = Kid<map_background>(cmp.rect_parent.gameObject, "background_" + grp.Key);
            mb.rank_need = grp.Key;
            mb.poses = grp.Select(x => ((Vector2)x.position).x + 1000f).ToList();
        }
        // The cam gets the three UI layers by the child names Ui gave them.
        cm.map_place_icon_holder = m.parent_place.gameObject;
        cm.main = an;
        cm.mainUI = u.transform.Find("mainUI").gameObject;
        cm.globalUI = u.transform.Find("globalUI").gameObject;
        cm.effectUI = u.transform.Find("effectUI").gameObject;
        P(c.transform.Find("Camera_UI").gameObject.AddComponent<cam_touchEffect>().prefab, typeof(ParticleSystem)); // a touch shows on the UI camera

        GameObject cs = Root("cutscene_mgr", typeof(cutscene_mgr));
        GameObject ac = Root("Ambient_Controller", typeof(Ambient_Controller));
        // The spawner's object carries a BoxCollider beside it.
        GameObject sd = Root("StardustSpawner", typeof(BoxCollider), typeof(StardustSpawner));
        P(sd.GetComponent<StardustSpawner>().stardust_prefab, typeof(Stardust_Mover));

        // The array order is the activation order: game (g) comes before cam (c). The prefab root
        // is left out, so it stays dormant.
        GameObject[] roots = { so, gm, ad, g, p, an, mp, u, c, cs, ac, sd };
        // Every component, active or not, is wired before anything wakes, so each Awake sees its
        // references filled. Children that Wire creates during this loop are wired by its own
        // recursive call, not by this loop.
        foreach (GameObject r in roots.Append(prefabs))
            foreach (MonoBehaviour b in r.GetComponentsInChildren<MonoBehaviour>(true)) Wire(b);
        DestroyImmediate(ad.GetComponent<addon_gc>().memoryLogger.gameObject); // the scene leaves the GC's profiler hook empty
        // game.ins before cam wakes (cam.Awake reads game.ins.started)
        foreach (GameObject r in roots) r.SetActive(true);
    }

    /// <summary>
    /// Start runs only after every root above has woken.
    /// </summary>
    void Start()
    {
        StartCoroutine(cor_loaded());
    }

    /// <summary>
    /// The add-ons start once the player's save has loaded.
    /// </summary>
    IEnumerator cor_loaded()
    {
        while (!player.isLoaded) yield return null;
        addon.ins.Initialize();
        // Each special-skin cell was named after its skin in Ui, so the name finds the skin to
        // show.
        foreach (ui_win_shop_special_skin c in ui.ins.GetComponentsInChildren<ui_win_shop_special_skin>(true)) c.Refresh(data.ins.skin.Get_item(c.name));
        // the shop's in-app packs, a button each with the store's price; the remove-ads one sits in its offer panel
        Transform shop = ui.ins.window.transform.Find("win_shop");
        foreach (data_iap_element e in data.ins.iap.elements)
        {
            // The remove-ads pack goes into its offer panel; every other pack sits directly under
            // win_shop. Each button is named after its pack.
            GameObject b = Kid(e.name == "iap_removeads" ? shop.GetComponentInChildren<ui_win_shop_removeAds>(true).panel : shop.gameObject, e.name, typeof(Button));
            // Since C# 5, a foreach variable is fresh on each pass, so each lambda keeps its own
            // pack and each button buys its own item.
            b.GetComponent<Button>().onClick.AddListener(() => addon.ins.iap.Purchase(e));
            // The price label is a child named text_price, holding the store's localized price
            // string.
            Kid<Text>(b, "text_price").text = e.localizedPriceString;
        }
    }

    /// <summary>
    /// Builds the UI root under three layers and returns it. pl is the player root, whose
    /// components the buttons call.
    /// </summary>
    GameObject Ui(GameObject pl)
    {
        GameObject u = Root("ui", typeof(ui));
        data d = data.ins;
        // cam shows and hides these per view mode
        GameObject mainUI = Kid(u, "mainUI"), globalUI = Kid(u, "globalUI"), effectUI = Kid(u, "effectUI");

        GameObject tab = Kid(mainUI, "tab_bottom", typeof(ui_global_tab), typeof(ui_bottom));
        ui_global_tab gt = tab.GetComponent<ui_global_tab>();
        // Lets a tab be switched off as well as on.
        gt.allowSwitchOff = true;
        GameObject pages = gt.parent_page.gameObject, buttons = gt.parent_button.gameObject;
        // The buttons are created in the same order as the pages below: gold, skill, gem, mastery,
        // amber, dimension, inven.
        foreach (string n in new[] { "gold", "skill", "gem", "mastery", "amber", "dimension", "inven" })
            Kid(buttons, "button_" + n, typeof(Button), typeof(ui_button_selectable));
        buttons.transform.Find("button_gold").gameObject.AddComponent<ui_bottom_button_gold>();
        buttons.transform.Find("button_skill").gameObject.AddComponent<ui_bottom_button_skill>();
        GameObject gold = Kid(pages, "page_gold", typeof(ui_bottom_page_gold), typeof(ui_bottom_page_gold_pet));
        // upgrade buttons that repeat while held: the rod, then one per turret
        ui_button_pressing rod = Kid<ui_button_pressing>(gold, "button_rod");
        // The rod upgrades on a single click and again on each tick while the button is held.
        rod.OnClick.AddListener(pl.GetComponent<player_character>().Upgrade_Rod);
        rod.OnPressing.AddListener(pl.GetComponent<player_character>().Upgrade_Rod);
        // One hold button per player turret child, named button_turret_0 to button_turret_3, bound
        // to that turret's own Upgrade.
        foreach (player_turret pt in pl.GetComponentsInChildren<player_turret>(true))
        {
            ui_button_hold_manager h = Kid<ui_button_hold_manager>(gold, "button_" + pt.name);
            h.onPointerClick.AddListener(pt.Upgrade);
            h.onPointerHold.AddListener(pt.Upgrade);
        }
        GameObject sk = Kid(pages, "page_skill", typeof(ui_bottom_page_skill));
        ui_currency_exchange ex = Kid<ui_currency_exchange>(sk, "exchange_potion");
        // The potion exchange turns 10 gem into 1 potion.
        ex.currency_from = new CurNumPair(d.currecny.gem, 10);
        ex.currency_target = new CurNumPair(d.currecny.potion, 1);
        ui_bottom_page_gem gem = Kid<ui_bottom_page_gem>(pages, "page_gem");
        gem.place_special_003 = d.place.dic["place_special_003"];
        P(gem.cell_prefab, typeof(ui_bottom_page_gem_cell));
        P(Kid<ui_bottom_page_mastery>(pages, "page_mastery").cell_prefab, typeof(ui_bottom_page_mastery_cell));
        GameObject amber = Kid(pages, "page_amber", typeof(ui_bottom_page_amber));
        // Only places that can be upgraded and whose upgrade cost is paid in amber get a cell,
        // named after the place.
        foreach (data_place_element fp in d.place.list.Where(x => x.upgradable_place && x.upgrade_manager.upgrade_cost_formular.currency_type == d.currecny.amber))
            Kid<ui_bottom_page_amber_cell>(amber, fp.name).place = fp;
        P(Kid<ui_bottom_page_dimension>(pages, "page_dimension").cell_prefab, typeof(ui_bottom_page_dimension_cell));
        P(Kid<ui_bottom_page_inven>(pages, "page_inven").cell_prefab, typeof(ui_bottom_page_inven_cell));

        GameObject sub = Kid(mainUI, "sub", typeof(ui_bottom_sub));
        ui_bottom_sub_craft cr = Kid<ui_bottom_sub_craft>(sub, "craft");
        // The craft and farm parts are added to panels the craft component already holds, not to
        // new children.
        ui_bottom_sub_craft_craft crc = cr.panel_craft.AddComponent<ui_bottom_sub_craft_craft>();
        crc.tutorial = d.tutorial.dic["tutorial_craft"];
        P(crc.pool_prefab, typeof(ui_bottom_sub_craft_craft_element));
        ui_bottom_sub_craft_farm crf = cr.panel_farm.AddComponent<ui_bottom_sub_craft_farm>();
        crf.tutorial = d.tutorial.dic["tutorial_farm"];
        P(crf.pool_prefab, typeof(ui_bottom_sub_craft_farm_element));
        P(Kid<ui_bottom_sub_harbor>(sub, "harbor").cell_prefab, typeof(ui_bottom_sub_harbor_cell));
        ui_bottom_sub_relic rl = Kid<ui_bottom_sub_relic>(sub, "relic");
        rl.place_special_003 = d.place.dic["place_special_003"];
        foreach (data_relic_element r in d.relic.list) Kid<ui_bottom_sub_relic_cell>(rl.panel, r.name).element = r;
        // Set after all three sub panels exist, so the list holds craft, harbor and relic in
        // sibling order.
        sub.GetComponent<ui_bottom_sub>().panels = sub.transform.Cast<Transform>().Select(t => t.gameObject).ToList();

        GameObject ce = Kid(mainUI, "center", typeof(ui_center));
        // The prefix is dropped, so ui_center_charge sits on a child named "charge".
        Kids(ce, "ui_center_", typeof(ui_center_charge), typeof(ui_center_pin), typeof(ui_center_sonar), typeof(ui_center_gameState),
            typeof(ui_center_placeState), typeof(ui_center_rampage), typeof(ui_center_skill_buff));
        // The charge display's texture resolution is set to 64.
        ce.GetComponentInChildren<ui_center_charge>(true).texture_resolution = 64;
        P(ce.GetComponentInChildren<ui_center_sonar>(true).prefab_cell, typeof(ui_center_sonar_cell));
        GameObject fi = Kid(ce, "fish", typeof(ui_fish));
        Kid(fi, "Panel_Default", typeof(ui_fish_default));
        Kid(fi, "Panel_Legend", typeof(ui_fish_legend));
        Kid(fi, "Panel_Infinite", typeof(ui_fish_infinite));
        // Each of the three skills gets a centre button and a skill-page entry, both named after
        // the skill.
        foreach (data_skill_element s in new[] { d.skill.fish, d.skill.speed, d.skill.haste })
        {
            Kid<ui_center_skill>(ce, s.name).skill = s;
            Kid<ui_bottom_page_skill_element>(sk, s.name).mySkill = s;
        }

        GameObject side = Kid(mainUI, "side", typeof(ui_side));
        Kids(side, "ui_side_", typeof(ui_side_amber), typeof(ui_side_autoBalloon), typeof(ui_side_autoFight), typeof(ui_side_autoMove),
            typeof(ui_side_cancel), typeof(ui_side_event), typeof(ui_side_farm), typeof(ui_side_helper), typeof(ui_side_left),
            typeof(ui_side_legend), typeof(ui_side_mastery), typeof(ui_side_questgroup_temp), typeof(ui_side_record),
            typeof(ui_side_sonar), typeof(ui_side_special_003));
        // LINQ First throws if no relic is named relic_003, and the same holds for the farm place
        // below.
        side.GetComponentInChildren<ui_side_autoBalloon>(true).relic_balloon = d.relic.list.First(r => r.name == "relic_003");
        side.GetComponentInChildren<ui_side_farm>(true).place_farm = d.place.list.First(x => x.type == data_place.Type.farm);
        // the farm button opens the inventory page, over which the craft and farm panels show
        side.GetComponentInChildren<ui_side_farm>(true).gameObject.AddComponent<ui_button>().OnClick.AddListener(() => gt.Open_Page(pages.transform.Find("page_inven").GetSiblingIndex()));
        side.GetComponentInChildren<ui_side_special_003>(true).place_special_003 = d.place.dic["place_special_003"];
        // The tutorial panel starts with whichever tutorial the table's values enumerate first.
        Kid<ui_tutorial>(side, "tutorial").tutorial = d.tutorial.dic.Values.First();
        ui_quest uq = Kid<ui_quest>(side, "quest");
        side.GetComponentInChildren<ui_side_left>(true).panel_quest = uq.gameObject;
        P(uq.cell_prefab, typeof(ui_quest_cell));
        // The viewport and its content are created as Viewport/Content under the scroll rect's
        // object and assigned to the scroll rect, which needs both to scroll.
        GameObject vp = Kid(uq.scrollrect.gameObject, "Viewport");
        uq.scrollrect.viewport = (RectTransform)vp.transform;
        uq.scrollrect.content = (RectTransform)Kid(vp, "Content").transform;

        GameObject top = Kid(globalUI, "top", typeof(ui_character), typeof(ui_top_screensaver), typeof(ui_map));
        Kid(top, "version", typeof(ui_version));
        Kid(top, "savedata", typeof(ui_button_savedata));
        Kid(top, "isParallel", typeof(Image), typeof(ui_isParallel));
        GameObject gs = Kid(top, "godmod_simulator", typeof(ui_godmod_simulator));
        // Fields are named input_<name>: level, rod, pet and the four turrets, then one per
        // enhance entry, then one per monument place.
        foreach (string n in new[] { "lv", "rod", "pet", "turret_0", "turret_1", "turret_2", "turret_3" }.Concat(d.enhance.list.Select(x => x.name))
            .Concat(d.place.list.Where(x => x.type == data_place.Type.monument).Select(x => x.name)))
            Kid(gs, "input_" + n, typeof(InputField));
        // Hidden until the tester's simulator button opens it.
        gs.SetActive(false);
        if (BuildOptions.TesterMod) // a tester build holds the tester's buttons: god mode on, and its editor
        {
            Kid<Button>(top, "button_godmod").onClick.AddListener(pl.GetComponent<player_setting>().Set_Godmod);
            Kid<Button>(top, "button_godmod_simulator").onClick.AddListener(() => gs.SetActive(true));
        }
        Kid(top, "kr_only", typeof(ActivateBySystemLanguage_krOnly));
        // Ten currency displays, each on a child named after its currency.
        foreach (data_currency_element cur in new[] { d.currecny.gold, d.currecny.gem, d.currecny.diamond, d.currecny.mana, d.currecny.potion, d.currecny.amber,
            d.currecny.mastery, d.currecny.dimension, d.currecny.essence, d.currecny.trace })
            Kid<ui_currency>(top, cur.name).currency = cur;

        // Windows sit closed under ui_win, each under the name it is opened by.
        GameObject win = Kid(globalUI, "window", typeof(ui_win));
        // The "ui_" prefix is dropped, so ui_win_menu becomes the child "win_menu" that
        // w.Find("win_menu") looks up below.
        Kids(win, "ui_", typeof(ui_win_alchemy), typeof(ui_win_autoMove), typeof(ui_win_coupon), typeof(ui_win_credit), typeof(ui_win_events),
            typeof(ui_win_mastery), typeof(ui_win_menu), typeof(ui_win_parallel), typeof(ui_win_rewards), typeof(ui_win_sendbird),
            typeof(ui_win_sendbird_china), typeof(ui_win_shopEmail));
        Kid(win, "win_ralvarenSave", typeof(ui_win_daerisave));
        Kid(win, "win_ralvarenSave_testerLoad", typeof(ui_win_daerisave_testerLoad));
        Kid(win, "win_skinrank", typeof(ui_win_skin)); // the skins with their ranks, opened at harbor 003
        // win_shop is named directly, and its parts drop "ui_win_" (for example shop_removeAds).
        // cor_loaded finds the shop by this name.
        Kids(Kid(win, "win_shop", typeof(ui_win_base)), "ui_win_", typeof(ui_win_shop_removeAds), typeof(ui_win_shop_special_buff),
            typeof(ui_win_shop_special_vip_skin), typeof(ui_win_shop_china));
        Transform w = win.transform;
        ui_win_shop_special_buff bf = w.GetComponentInChildren<ui_win_shop_special_buff>(true);
        // The buff lasts 3600 and costs 100 gem.
        bf.time_buff = 3600;
        bf.price = new CurNumPair(d.currecny.gem, 100);
        // The name text is a hypertext label whose language code is cur_buff.
        Kid(bf.gameObject, "text_name", typeof(Candlelight.UI.HyperText), typeof(ui_language_text)).GetComponent<ui_language_text>().code = "cur_buff";
        // the special shop sells the skins priced in diamonds, one cell each named after its skin (filled once loaded)
        foreach (data_skin_element s in d.skin.list.Where(x => x.price.currency == d.currecny.diamond && x.events == null))
            Kid(bf.transform.parent.gameObject, s.name, typeof(ui_win_shop_special_skin));
        // The VIP skins unlock after 1 day and after 7 days.
        w.GetComponentInChildren<ui_win_shop_special_vip_skin>(true).skins.AddRange(new[] {
            new ui_win_shop_special_vip_skin.vip_skin { need_days = 1, skin = d.skin.Get_item("skin_body_001") },
            new ui_win_shop_special_vip_skin.vip_skin { need_days = 7, skin = d.skin.Get_item("skin_hat_vip") } });
        ui_win_alchemy al = w.GetComponentInChildren<ui_win_alchemy>(true);
        al.tutorial = d.tutorial.dic["tutorial_alchemy"];
        GameObject junk = Kid(al.gameObject, "junk", typeof(ui_win_junk));
        // Every currency whose name contains "junk" gets a cell named after it.
        foreach (data_currency_element cur in d.currecny.dic.Values.Where(x => x.name.Contains("junk")))
            Kid<ui_win_junk_cell>(junk, cur.name).currency = cur;
        // The volume slider sits in the menu window.
        Kid(w.Find("win_menu").gameObject, "setting_volume", typeof(Slider), typeof(ui_win_setting_volume));
        Kid<Button>(w.Find("win_credit").gameObject, "button_review").onClick.AddListener(pl.GetComponent<player_setting>().Set_Reviewed); // rate the game
        P(w.GetComponentInChildren<ui_win_skin>(true).cell_prefab, typeof(ui_win_skin_cell));
        P(w.GetComponentInChildren<ui_win_mastery>(true).pool_prefab, typeof(ui_win_mastery_cell));
        ui_win_sendbird sb = w.GetComponentInChildren<ui_win_sendbird>(true);
        P(sb.cell_prefab, typeof(ui_win_sendbird_cell));
        P(Kid<ui_win_sendbird_block>(sb.gameObject, "block").cell_prefab, typeof(ui_win_sendbird_block_cell));
        P(w.GetComponentInChildren<ui_win_sendbird_china>(true).cell_prefab, typeof(ui_win_sendbird_cell));
        // The rewards window gets a tab whose pages are created under its parent_page.
        ui_tab rt = w.Find("win_rewards").gameObject.AddComponent<ui_tab>();
        GameObject rp = rt.parent_page.gameObject;
        ui_win_rewards_quest rq = Kid<ui_win_rewards_quest>(rp, "quest");
        P(rq.pool_group_prefab, typeof(ui_win_rewards_quest_group));
        P(rq.pool_quest_prefab, typeof(ui_win_rewards_quest_group_cell));
        P(rq.pool_group_line_prefab, typeof(ui_win_rewards_quest_line));
        P(Kid<ui_win_rewards_record>(rp, "record").cell_prefab, typeof(ui_win_rewards_record_cell));
        ui_win_rewards_fish rf = Kid<ui_win_rewards_fish>(rp, "fish");
        // One button per fish type, in enum name order, so button index i matches type i.
        rf.buttons = Enum.GetNames(typeof(data_fish.Type)).Select(n => Kid<Button>(rf.gameObject, "button_" + n)).ToArray();
        // P returns the template, so its clones also get a ui_button.
        P(rf.cell_prefab, typeof(ui_win_rewards_fish_cell)).AddComponent<ui_button>();
        P(Kid<ui_win_rewards_mail>(rp, "mail").pool_prefab, typeof(ui_win_rewards_mail_cell));
        P(Kid<ui_win_rewards_rank>(rp, "rank").pool_prefab,
            typeof(ui_win_rewards_rank_cell)).GetComponent<ui_win_rewards_rank_cell>().icons_prefab.AddComponent<ui_win_rewards_rank_cell_icon>();
        // Runs after every rewards page exists, so each page gets one button with the same name,
        // in page order.
        foreach (Transform t in rp.transform) Kid(rt.parent_button.gameObject, t.name, typeof(Button));
        side.GetComponentInChildren<ui_side_autoMove>(true).win_autoMove = w.Find("win_autoMove").gameObject;
        side.GetComponentInChildren<ui_side_event>(true).win_events = w.Find("win_events").gameObject;
        // Windows are closed only after all their parts are built and bound.
        foreach (Transform t in w) t.gameObject.SetActive(false);

        GameObject pop = Kid(globalUI, "popup", typeof(ui_popup));
        Kids(pop, "ui_", typeof(ui_popup_fish), typeof(ui_popup_infinite), typeof(ui_popup_journal), typeof(ui_popup_legend), typeof(ui_popup_lv),
            typeof(ui_popup_parallel), typeof(ui_popup_preview), typeof(ui_popup_rank), typeof(ui_popup_tutorial), typeof(ui_popup_skin),
            typeof(ui_popup_quest));
        P(pop.GetComponentInChildren<ui_popup_infinite>(true).pool_prefab, typeof(ui_popup_infinite_reward_cell));
        P(pop.GetComponentInChildren<ui_popup_rank>(true).pool_prefab, typeof(ui_popup_rank_cell));
        // Popups start closed, just like the windows.
        foreach (Transform t in pop.transform) t.gameObject.SetActive(false);

        Kid(globalUI, "alert", typeof(ui_alert));
        ui_effect ef = Kid<ui_effect>(effectUI, "effect");
        // Effects: at most 20 pooled and 10 playing at once.
        ef.pool_max = 20;
        ef.play_max = 10;
        P(ef.prefab, typeof(ui_effect_cell));
        ui_fishDmg fd = Kid<ui_fishDmg>(mainUI, "fishDmg");
        // The damage display shows up to 10 at a time, each for 1 second. Its vertical power
        // starts at its maximum, 300, with a floor of 100, and its horizontal power is 100.
        fd.max = 10;
        fd.time = 1f;
        fd.power_ver = fd.power_ver_max = 300f;
        fd.power_ver_min = 100f;
        fd.power_hor = 100f;
        P(fd.prefab, typeof(ui_fishDmg_cell));
        // The loading screen's fader gets an Image.
        Kid<ui_loading>(u, "loading").Panel_Fader.AddComponent<Image>();
        Kid<ui_warning>(globalUI, "warning").Panel.SetActive(false); // no prompt at start
        return u;
    }

    /// <summary>
    /// A root object, built inactive so that nothing wakes before it is wired.
    /// </summary>
    static GameObject Root(string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        // Switched off before any component is added. Unity delays Awake for components added to
        // an inactive object until the object is activated.
        go.SetActive(false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Creates a named child, keeping local position and scale (false), and adds the given
    /// components. A child under an inactive root stays dormant. Under a parent that is active in
    /// the hierarchy, as in cor_loaded, the new components wake at once.
    /// </summary>
    static GameObject Kid(GameObject parent, string name, params Type[] types)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Adds exactly one component of type T and returns it.
    /// </summary>
    static T Kid<T>(GameObject parent, string name) where T : Component
    {
        return Kid(parent, name, typeof(T)).GetComponent<T>();
    }

    /// <summary>
    /// One child per component type, named after the type without the prefix.
    /// </summary>
    static void Kids(GameObject parent, string prefix, params Type[] types)
    {
        // Drops exactly prefix.Length characters without checking them: ui_win_menu with "ui_"
        // gives "win_menu". A type name shorter than the prefix makes Substring throw.
        foreach (Type t in types) Kid(parent, t.Name.Substring(prefix.Length), t);
    }

    /// <summary>
    /// Makes the object a prefab asset carrying the component its pool or caller looks up.
    /// </summary>
    GameObject P(GameObject go, Type type)
    {
        // Children of the prefab root are active themselves, so the templates can add components
        // and be handed on. The template is returned so callers can add more parts.
        go.transform.SetParent(prefabs.transform, false);
        go.AddComponent(type);
        return go;
    }

    /// <summary>
    /// Sets a serialized field the way the scene file would, private ones included.
    /// </summary>
    static T Ser<T>(GameObject go, string field, object value) where T : Component
    {
        T c = go.GetComponent<T>();
        // Only fields declared on T or public ones it inherits are found. If no field has this
        // name, GetField returns null and SetValue throws. The value must be of the field's exact
        // type.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(c, value);
        return c;
    }

    /// <summary>
    /// Scene references of the game's own component types: a field points at the object below named
    /// after it, else at the component on its own object or a parent, else at a new child named after it;
    /// an array field holds all of that type below.
    /// </summary>
    static void Wire(MonoBehaviour b)
    {
        // Walks from the actual type up to, but not including, MonoBehaviour. DeclaredOnly reads
        // each level's private fields once, at the level that declares them.
        for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only fields Unity would serialize are filled: public ones or those marked
                // SerializeField, and never those marked NonSerialized.
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                Type ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                // Only references to this program's own MonoBehaviour types are filled. Fields
                // typed as Unity or library components, such as Button or Camera, are left for the
                // code above.
                if (!typeof(MonoBehaviour).IsAssignableFrom(ft) || ft.Assembly != typeof(Main).Assembly) continue;
                if (f.FieldType.IsArray)
                {
                    // The array field is always replaced by everything of that type on b's object
                    // and below, inactive ones included.
                    Component[] all = b.GetComponentsInChildren(ft, true);
                    // The found Component[] is copied into an array of the exact element type,
                    // because SetValue rejects a Component[] for a typed array field.
                    Array a = Array.CreateInstance(ft, all.Length);
                    Array.Copy(all, a, all.Length);
                    f.SetValue(b, a);
                    continue;
                }
                // A reference already set is kept. The cast makes Unity's own null check apply.
                if ((UnityEngine.Object)f.GetValue(b) != null) continue;
                // A child named after the field wins. For example, ui's field alert of type
                // ui_alert finds the child "alert" that Ui creates under globalUI.
                Component c = b.GetComponentsInChildren(ft, true).FirstOrDefault(x => x.name == f.Name);
                // If no child has that name, the first component of that type on b's own object or
                // any ancestor is used, so a part can reach the controller above it.
                for (Transform tr = b.transform; c == null && tr != null; tr = tr.parent) c = tr.GetComponent(ft);
                if (c == null)
                {
                    // If nothing is found, a child named after the field is created and wired in
                    // turn, so its own references are filled before anything wakes.
                    c = Kid(b.gameObject, f.Name, ft).GetComponent(ft);
                    Wire((MonoBehaviour)c);
                }
                f.SetValue(b, c);
            }
    }
}
