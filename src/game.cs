using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The fishing loop, one state machine run by Update. A press in idle charges the rod and the
/// release casts it; the line waits, a fish whose level the charge (and the pin) bounds bites, and
/// a press during found fights it while the turrets attack. The result pays out and the line is
/// cast again with the same charge until the player cancels or the ship stops fishing.
/// </summary>
public class game : MonoBehaviour
{
    public static game ins;

    public enum state { sleep, sleepToIdle, idle, search, shot, wait, found, initiate, fight, fightDone, done }

    // A full charge takes two seconds.
    const float CHARGE_SPEED = 0.5f;
    const float CHARGE_LOW = 0.5f;
    const float TIME_SHOT = 1f, TIME_WAIT_MIN = 2f, TIME_WAIT_MAX = 4f, TIME_FOUND = 1.5f, TIME_INITIATE = 1f;
    const float TIME_FIGHTDONE = 2f, TIME_DONE = 1f, TIME_SEARCH = 1f, TIME_WAKE = 1.5f;
    // Idle without a touch this long puts the character to sleep.
    const float TIME_SLEEP = 60f;
    const float TIME_LEGEND_BONUS = 10f;
    const float TPS_MAX = 10f;
    // dps_total is the damage of five taps a second (see ui_center_charge.mid_up).
    const float TAPS_DPS = 5f;
    // Each rampage level adds this share to the tap damage.
    const float RAMPAGE_DMG = 0.1f;

    public state state_now { get; private set; }
    public game_fish fish { get; private set; }
    public float charge_now { get; private set; }
    public double life_left { get; private set; }
    public float time_left;
    public int tps { get; private set; }
    public float tps_rate { get { return Mathf.Clamp01(tps / TPS_MAX); } }
    public bool success { get; private set; }
    public bool started { get; private set; }
    public bool auto { get; private set; }

    public bool isFighting { get { return state_now == state.initiate || state_now == state.fight || state_now == state.fightDone; } }
    public bool Is_Fighting_Legend { get { return isFighting && fish.fish != null && fish.fish.type == data_fish.Type.legend; } }

    public game_character character { get; private set; }
    public game_sonar sonar { get; private set; }
    public game_automove automove { get; private set; }
    public game_helper helper { get; private set; }
    public game_balloon balloon { get; private set; }
    public game_fish_legend fish_legend { get; private set; }
    public game_fish_infinite fish_infinite { get; private set; }
    game_turret[] turrets;

    float timer;
    float time_idle;
    bool charging;
    bool rampage_added;
    List<float> taps = new List<float>();

    void Awake()
    {
        ins = this;
        fish = new game_fish();
        character = GetComponent<game_character>();
        sonar = GetComponent<game_sonar>();
        automove = GetComponent<game_automove>();
        helper = GetComponent<game_helper>();
        balloon = GetComponent<game_balloon>();
        fish_legend = GetComponent<game_fish_legend>();
        fish_infinite = GetComponent<game_fish_infinite>();
        turrets = GetComponentsInChildren<game_turret>(true);
        Refresher.Initiate.AddListener(Refresh_Init);
    }

    void Refresh_Init()
    {
        charging = false;
        charge_now = 0;
        fish.fish = null;
        time_idle = 0;
        state_now = started ? state.idle : state.sleep;
        anim.ins.character.Anim_Play(started ? anim_character.state.idle : anim_character.state.sleep);
    }

    void Set_State(state s, float time)
    {
        state_now = s;
        timer = time;
        time_idle = 0;
        Refresher.UI.Invoke();
    }

    void Update()
    {
        if (!player.isLoaded) return;

        if (fish.time_legend_bonus > 0) fish.time_legend_bonus = Mathf.Max(0, fish.time_legend_bonus - Time.deltaTime);
        taps.RemoveAll(t => t <= Time.time - 1f);
        tps = taps.Count;

        switch (state_now)
        {
            case state.sleep:
                break;
            case state.idle:
                if (charging)
                {
                    charge_now = Mathf.Clamp01(charge_now + Time.deltaTime * CHARGE_SPEED);
                    anim.ins.character.Anim_Set_charge(charge_now);
                }
                else if ((time_idle += Time.deltaTime) >= TIME_SLEEP)
                {
                    Set_State(state.sleep, 0);
                    anim.ins.character.Anim_Play(anim_character.state.sleep);
                    anim.ins.pet.ResetAndSleep();
                }
                break;
            case state.fight:
                Update_Fight();
                break;
            default:
                if ((timer -= Time.deltaTime) <= 0) Next();
                break;
        }
    }

    /// <summary>
    /// What follows each timed state.
    /// </summary>
    void Next()
    {
        switch (state_now)
        {
            case state.sleepToIdle:
                Set_Idle(anim_character.state.idle);
                break;
            case state.shot:
                Set_State(state.wait, Random.Range(TIME_WAIT_MIN, TIME_WAIT_MAX) / player.ins.skill.Get_mult_now(data.ins.skill.fish));
                break;
            case state.wait:
                Find_Fish();
                break;
            case state.found:
                Initiate(false);
                break;
            case state.initiate:
                if (auto) Fight_Done(success);
                else Start_Fight();
                break;
            case state.fightDone:
                Done();
                break;
            case state.done:
                fish.fish = null;
                anim.ins.fish.UnSet_Fish();
                Set_State(state.search, TIME_SEARCH);
                break;
            case state.search:
                Shot();
                break;
        }
    }

    public void PointerDown()
    {
        // The first touch starts the game.
        if (!started)
        {
            started = true;
            ui.ins.myAnim.SetBool("started", true);
            cam.ins.game.Set_State(cam_game.State.idle);
        }
        switch (state_now)
        {
            case state.sleep:
                Set_State(state.sleepToIdle, TIME_WAKE);
                anim.ins.character.Anim_Play(anim_character.state.sleep_to_idle);
                anim.ins.pet.sleeping = false;
                break;
            case state.idle:
                time_idle = 0;
                // No charging where the ship cannot fish (player_ship.isUnFishable).
                if (player.ins.ship.isUnFishable) return;
                charging = true;
                charge_now = 0;
                anim.ins.character.Anim_Play(anim_character.state.charge);
                break;
            case state.found:
                Initiate(true);
                break;
            case state.fight:
                Tap();
                break;
        }
    }

    /// <summary>
    /// Releasing a charge casts, however short it was. An up without a down does nothing.
    /// </summary>
    public void PointerUp()
    {
        if (state_now != state.idle || !charging) return;
        charging = false;
        if (charge_now < CHARGE_LOW) helper.stat_charge_low++;
        Shot();
    }

    void Shot()
    {
        auto = success = false;
        Set_State(state.shot, TIME_SHOT);
        anim.ins.character.Anim_Play(anim_character.state.shot);
        sound.ins.Play_Sfx("sfx_swing_down");
    }

    /// <summary>
    /// The charge sets the highest level between the rank's lowest and highest, and the pin lowers
    /// it further. At the legend place the legend bites; on a field its boss (at the rank's top
    /// level, so a full charge is needed) or its rare fish when the place's charge is ready; then a
    /// hidden fish within the sonar's reach; else an ordinary fish of a random level up to the cap.
    /// </summary>
    void Find_Fish()
    {
        int rank = player.ins.character.rank;
        int min = data.ins.setting.Get_lvMin(rank), max = data.ins.setting.Get_lvMax(rank);
        int cap = min + Mathf.RoundToInt((max - min) * charge_now);
        if (player.ins.mastery.dic["mastery_chargepin"] >= 1) cap = Mathf.Min(cap, ui.ins.center.pin.lv);

        data_place_element place = player.ins.ship.place_now;
        data_place_element_field field = place as data_place_element_field;
        data_fish_element boss = field == null ? null : field.another_avaliable_boss ?? (field.isCurrentBoss ? field.fish_boss : null);
        data_hidden_element hidden = sonar.isActive ? player.ins.hidden.Get_elements_inReach().FirstOrDefault() : null;

        if (place != null && place == player.ins.place.place_legend)
            fish.Set(data.ins.fish.dic["fish_legend_" + place.name_noPrefix], cap, place);
        else if (boss != null && cap >= max)
        {
            fish.Set(boss, max, place);
            fish.rank_add = field.isCurrentBoss && boss == field.fish_boss;
        }
        else if (field != null && player.ins.place.Get_dic(field).charge_isReady)
        {
            fish.Set(field.fish_rare, cap, place);
            fish.charge = true;
        }
        else if (hidden != null)
        {
            fish.Set(hidden.fish, cap, place);
            fish.hidden = hidden;
        }
        else
        {
            var list = data.ins.fish.list.Where(f => f.type == data_fish.Type.nor && f.resides_in_right_dimension).ToList();
            fish.Set(list[Random.Range(0, list.Count)], Random.Range(min, Mathf.Max(min, cap) + 1), place);
        }

        Set_State(state.found, TIME_FOUND);
        anim.ins.fish.Set_Fish(fish.fish);
        addon.ins.gc.fish_num++;
        anim.ins.character.Anim_Play(anim_character.state.found);
        sound.ins.Play_Sfx("sfx_beep");
    }

    /// <summary>
    /// A press fights. Without one a fish caught before at this level is caught at once; any other
    /// escapes, unless auto-fight is on, which starts the fight by itself.
    /// </summary>
    void Initiate(bool pressed)
    {
        auto = !pressed && (fish.canAuto || !character.autofight);
        success = !pressed && fish.canAuto;
        if (auto && !success) helper.stat_autoFail++;
        Set_State(state.initiate, TIME_INITIATE);
        anim.ins.character.Anim_Play(auto && !success ? anim_character.state.initiate_fail : anim_character.state.initiate_success);
        anim.ins.fish.Anim_Play(anim_fish.state.initiate_fight);
    }

    bool counts_up { get { return fish.fish.type == data_fish.Type.legend || fish.fish.type == data_fish.Type.infinite; } }

    /// <summary>
    /// Ordinary fish lose life from fish.life to 0; legend and infinite fish count the damage up
    /// and are fought until the time runs out.
    /// </summary>
    void Start_Fight()
    {
        life_left = counts_up ? 0 : fish.life;
        time_left = fish.time;
        rampage_added = false;
        taps.Clear();
        // The state comes first: the turret and tier loops run while it is fight.
        Set_State(state.fight, 0);
        anim.ins.character.Anim_Play(anim_character.state.fight);
        anim.ins.fish.Anim_Play(anim_fish.state.fight);
        anim.ins.pet.fighting = true;
        switch (fish.fish.type)
        {
            case data_fish.Type.legend: cam.ins.game.Set_State(cam_game.State.fight_legend); fish_legend.Play(); break;
            case data_fish.Type.infinite: cam.ins.game.Set_State(cam_game.State.fight_legend); fish_infinite.Play(); break;
            case data_fish.Type.nor: cam.ins.game.Set_State(cam_game.State.fight_normal); break;
            default: cam.ins.game.Set_State(cam_game.State.fight_boss); break;
        }
        foreach (game_turret t in turrets) t.Init_Fight();
    }

    void Update_Fight()
    {
        time_left -= Time.deltaTime;
        anim.ins.character.Anim_Set_tps(tps_rate);
        // Tapping at full speed stirs the rampage, once a fight.
        if (!rampage_added && tps >= TPS_MAX)
        {
            rampage_added = true;
            character.Add_rampage();
        }
        if (time_left <= 0)
        {
            time_left = 0;
            Fight_Done(counts_up && life_left > 0);
        }
    }

    void Tap()
    {
        taps.Add(Time.time);
        tps = taps.Count;
        anim.ins.fish.Anim_Touch();
        double dmg = player.ins.character.dps_total / TAPS_DPS * (1 + RAMPAGE_DMG * character.rampage_lv);
        Fight_Attack(dmg, Random.value < player.ins.status.crit_rate);
    }

    /// <summary>
    /// A hit of the character or a turret; a critical one deals crit_mult more.
    /// </summary>
    public void Fight_Attack(double dmg, bool isCrit)
    {
        if (state_now != state.fight) return;
        if (isCrit) dmg *= 1 + player.ins.status.crit_mult;
        life_left += counts_up ? dmg : -dmg;
        ui.FishDmg(dmg, isCrit);
        if (!counts_up && life_left <= 0)
        {
            life_left = 0;
            Fight_Done(true);
        }
    }

    void Fight_Done(bool result)
    {
        success = result;
        if (!success && !auto) helper.stat_hard++;
        Set_State(state.fightDone, TIME_FIGHTDONE);
        anim.ins.character.Anim_Play(success ? anim_character.state.fight_success : anim_character.state.fight_fail);
        if (auto) anim.ins.fish.Anim_Play(success ? anim_fish.state.auto_success : anim_fish.state.auto_fail);
        else anim.ins.fish.Anim_Play(success ? anim_fish.state.fight_success : anim_fish.state.fight_fail);
        if (success) anim.ins.pet.fighting_success();
        else anim.ins.pet.fighting_fail();
        sound.ins.Play_Sfx(success ? "sfx_fx_event" : "sfx_fx_fail");
    }

    void Done()
    {
        anim.ins.pet.fighting = false;
        cam.ins.game.Set_State(cam_game.State.idle);
        Set_State(state.done, TIME_DONE);
        anim.ins.character.Anim_Play(success ? anim_character.state.done_success : anim_character.state.done_fail);
        if (success) Reward();
        // The legend's place closes until the trace fills again.
        if (fish.fish.type == data_fish.Type.legend) player.ins.place.Clear_Legend();
    }

    /// <summary>
    /// Legend: amber, with the ad bonus offered for a while. Infinite: the stage rewards passed.
    /// Others: gold and exp of the fish's level, the fish's item, and what its place gave it.
    /// </summary>
    void Reward()
    {
        data_fish_element f = fish.fish;
        Vector3 pos = anim.ins.fish.prefab != null ? anim.ins.fish.prefab.pos_hit.position : anim.ins.character.transform.position;
        int stored = player.ins.fish.dic[f];
        switch (f.type)
        {
            case data_fish.Type.legend:
                player.ins.currency.amber.Add(fish_legend.amber_num, pos);
                player.ins.fish.Add(f, fish_legend.lv_now);
                fish.time_legend_bonus = TIME_LEGEND_BONUS;
                ui.ins.popup.Add_Legend(fish_legend.amber_num, pos);
                break;
            case data_fish.Type.infinite:
                // Rewards are checked against the stored stage, which is raised after.
                ((data_fish_infinite_element)f).check_reward();
                player.ins.fish.Add(f, fish_infinite.lv_now);
                ui.ins.popup.Add_Infinite(stored, fish_infinite.lv_now);
                break;
            default:
                player.ins.currency.gold.Add(data.ins.setting.Get_gold(fish.lv) * player.ins.status.gold_mult, pos);
                int lv_before = player.ins.character.lv;
                player.ins.character.Add_Exp(data.ins.setting.Get_exp(fish.lv, player.ins.character.lv) * player.ins.status.exp_mult);
                if (player.ins.character.lv > lv_before) ui.ins.popup.Add_Lv(player.ins.character.lv);
                player.ins.fish.Add(f, fish.lv);
                if (fish.lv > stored) ui.ins.popup.Add_Fish(f, stored <= 0 ? ui_popup.State.isNew : ui_popup.State.isUp, fish.lv);
                // A full bag loses the item: the player should sail to a harbor.
                if (f.reward_item != null && !player.ins.inven.Add(f.reward_item, pos, true)) helper.stat_needMove++;
                if (fish.charge) player.ins.place.Get_dic(fish.now_place).Use_charge();
                if (fish.hidden != null) player.ins.hidden.Use_element(fish.hidden);
                if (fish.rank_add)
                {
                    player.ins.character.Rank_Up();
                    ui.ins.popup.Add_Rank(player.ins.character.rank);
                }
                break;
        }
        player.ins.quest.Add_Task(f.name, 1);
        player.ins.record.Add_num("record_fish", 1);
        player.ins.quest.Add_Encount_Quest();
        Refresher.UI.Invoke();
    }

    void Set_Idle(anim_character.state anim_state)
    {
        charging = false;
        Set_State(state.idle, 0);
        anim.ins.character.Anim_Play(anim_state);
    }

    /// <summary>
    /// Stops whatever the line is doing; a fight in progress is lost without a result.
    /// </summary>
    public void Force_Idle()
    {
        bool waiting = state_now == state.wait || state_now == state.found;
        if (isFighting) anim.ins.pet.fighting = false;
        fish.fish = null;
        anim.ins.fish.UnSet_Fish();
        cam.ins.game.Set_State(cam_game.State.idle);
        Set_Idle(waiting ? anim_character.state.wait_to_idle : anim_character.state.idle);
    }

    /// <summary>
    /// Casts at once with the charge kept, as when the ship leaves a place where it could not fish.
    /// </summary>
    public void Force_Shot()
    {
        if (state_now == state.idle) Shot();
    }
}
