/*
 * Runs a tappable balloon that appears periodically, drifts sideways and pays gold with experience
 * or mana. IE_Play loops forever: it waits for loading, game start and rank, waits COOLTIME, picks
 * a reward state, wanders to random x targets until TIME_ROAM seconds of movement have passed,
 * then leaves to pos_end. Reward can come from a tap or from the auto-collect timer in Update. It
 * sets the state to disabled, which also breaks the roaming loops early. The state_now setter
 * keeps the animator flag and icons in step with the state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class game_balloon : MonoBehaviour, IPointerDownHandler
{
    public const float COOLTIME = 40f;
    public const float TIME_ROAM = 60f;

    public enum State
    {
        gold, mana, disabled
    }

    public Animator myAnim;
    public GameObject[] icons;

    public Transform pos_effect;
    public BoxCollider myCollider;
    Vector3 pos_target;
    public float pos_start;
    public float pos_end;
    public float pos_roam_min;
    public float pos_roam_max;
    State _state_now = State.disabled;
    float speed = 0.5f;

    public bool pause;

    void Awake()
    {
        pos_target = transform.position;
        Refresher.Initiate.AddListener(Refresh_init);
    }

    void Refresh_init()
    {
        Reset();
        // Restarting here keeps only one play loop running after each re-initialisation.
        if (cor != null) StopCoroutine(cor);
        cor = IE_Play();
        StartCoroutine(cor);
        cooltime_auto = 0;
    }

    void Set_Icon(State state)
    {
        int count = icons.Length;
        for (int i = 0; i < count; i++)
        {
            // Icon i is shown only when the state's ordinal equals i, so gold shows icons[0] and
            // mana shows icons[1].
            icons[i].SetActive(((int)state == i));
        }
    }

    State state_now
    {
        get
        {
            return _state_now;
        }
        set
        {
            myAnim.SetBool("activated", value != State.disabled);
            Set_Icon(value);
            _state_now = value;
        }
    }

    void Reset()
    {
        pos_target.x = pos_start;
        transform.position = pos_target;
        myCollider.enabled = true;
    }

    bool MoveTo()
    {
        // With speed 0.5 at 60 fps, a step is about 0.0083 units per frame.
        float distance = speed * Time.deltaTime;
        // Only the x gap is compared. When the gap is within one step, the balloon snaps to the
        // target instead of overshooting.
        if (Mathf.Abs(pos_target.x - transform.position.x) <= distance)
        {
            transform.position = pos_target;
            return true;
        }
        else
        {
            transform.position += (Vector3.Normalize(pos_target - transform.position) * distance);
            return false;
        }
    }

    IEnumerator cor;
    IEnumerator IE_Play()
    {
        while (true)
        {
            while (!player.isLoaded) yield return null;
            while (!game.ins.started) yield return null;
            while (player.ins.character.base_rank < 1) yield return null;
            // Every appearance, including the first, waits the full cooldown after the gating
            // conditions hold.
            yield return new WaitForSeconds(COOLTIME);

            Reset();

            //상태 정하기
            List<State> states = new List<State>();
            states.Add(State.gold);
            // Mana becomes possible once the character rank reaches the mana currency's rank. With
            // two options, the integer Random.Range picks either one with equal chance.
            if (player.ins.character.rank >= player.ins.currency.mana.element.rank) states.Add(State.mana);

            state_now = states[Random.Range(0, states.Count)];

            float time_left = 0;
            // time_left grows only during frames spent moving, and a reward switches the state to
            // disabled to end this loop.
            while (time_left < TIME_ROAM && state_now != State.disabled)
            {
                pos_target.x = Random.Range(pos_roam_min, pos_roam_max);
                while (!MoveTo() && state_now != State.disabled)
                {
                    yield return null;
                    time_left += Time.deltaTime;
                }
            }

            //화면밖으로
            if (state_now != State.disabled)
            {
                // Once the roam time is up, the balloon drifts off to pos_end and is disabled
                // without paying out.
                pos_target.x = pos_end;
                while (!MoveTo() && state_now != State.disabled) yield return null;
                state_now = State.disabled;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Reward();
    }

    public void Reward()
    {
        if (state_now == State.disabled) return;

        double num = 0;
        float mult = player.ins.status.balloon_mult;
        switch (state_now)
        {
            case State.mana:
                {
                    // The integer Random.Range excludes 11, giving 1 to 10 mana before the
                    // multiplier. For example, 7 times a multiplier of 1.5 gives 10.5.
                    int num_mana = Random.Range(1, 11);
                    num = num_mana * mult;
                    player.ins.currency.mana.Add(num, pos_effect.position);
                }
                break;

            case State.gold:
                {
                    // Gold and experience both come from the best fishing record and are each
                    // halved.
                    num = data.ins.setting.Get_gold(player.ins.fish.bestRecord) * player.ins.status.gold_mult * mult / 2d;
                    player.ins.currency.gold.Add(num, pos_effect.position);
                    float exp = data.ins.setting.Get_exp(player.ins.fish.bestRecord, player.ins.character.lv) * player.ins.status.exp_mult * mult / 2f;
                    player.ins.character.Add_Exp(exp);
                }
                break;
        }
        player.ins.record.Add_num("record_balloon", 1);

        state_now = State.disabled;
        // Turning off the collider stops further taps until Reset enables it again.
        myCollider.enabled = false;
        Refresher.UI.Invoke();
    }
    public float cooltime_auto { get; private set; }
    public UnityEvent OnAutoActivated;
    void Update()
    {
        if (!player.isLoaded) return;
        // The timer fills to 1 after TIME_ROAM divided by the relic stat seconds, so a stat of 2
        // gives 30 s. It also fills while the balloon is hidden, so it can collect the moment the
        // balloon appears.
        cooltime_auto += Time.deltaTime * player.ins.relic.Get_stat_now("relic_003") / TIME_ROAM;
        if (cooltime_auto >= 1 && state_now != State.disabled)
        {
            Reward();
            cooltime_auto = 0;
            OnAutoActivated.Invoke();
        }
    }
}
