/*
 * Mirrors the global game state into a boss animator each frame and handles the toys and fish that
 * the animator asks for. Update maps game states to the private manager_state, and its integer
 * value is written to the game_state parameter. throw_toy records the type of each toy it spawns.
 * destroy_toy_and_summon_fish turns that list into fish only while fighting, and a finished fight
 * clears the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class place_field_045_anim_manager : MonoBehaviour {
    public Animator boss_animator;
    public place_field_045_fish_spawner fish_spawner;

    enum manager_state {
        sleep, idle, fighting, fight_failed, fight_success
    };
    manager_state state;

    public List<Transform> toy_attatch_points;
    List<int> toy_spawned_list;

    public Transform fish_spawn_position;
    public BoxCollider fish_float_box;

    public ParticleSystem boom_particle;

    void Start() {
        state = manager_state.sleep;
        toy_spawned_list = new List<int>();
    }

    // Update is called once per frame
    void Update() {
        // Shot and wait set idle; the boss/infinite check below can replace it in the same frame.
        if (game.ins.state_now == game.state.shot || game.ins.state_now == game.state.wait) {
            state = manager_state.idle;
        }

        if (game.ins.fish.fish != null) {
            if (game.ins.fish.fish.type == data_fish.Type.boss || game.ins.fish.fish.type == data_fish.Type.infinite) {
                if (game.ins.state_now == game.state.initiate) {
                    // On initiate an auto game goes straight to fight_failed instead of fighting.
                    if (!game.ins.auto)
                        state = manager_state.fighting;
                    else
                        state = manager_state.fight_failed;
                } else if (game.ins.state_now == game.state.fightDone) {
                    if (game.ins.success) {
                        state = manager_state.fight_success;
                    } else {
                        state = manager_state.fight_failed;
                    }
                    // Runs on every frame the game stays in fightDone, so the spawner's fight_done
                    // and the clear repeat each frame.
                    after_fight_done();
                }
            }
        }

        // The cast depends on enum order: sleep 0, idle 1, fighting 2, fight_failed 3,
        // fight_success 4.
        boss_animator.SetInteger("game_state", (int)state);
        MyDebug.Log("Game State : " + state);
    }

    void OnDestroy() {
        UnityEngine.Debug.Log("Destroy");
    }

    void after_fight_done() {
        fish_spawner.fight_done();
        toy_spawned_list.Clear();
    }

    public void throw_toy() {
        // The integer Range excludes its max, so one to three toys spawn; toy_attatch_points needs
        // at least three entries.
        int total_spawn_count = UnityEngine.Random.Range(1, 4);
        for (int i = 0; i < total_spawn_count; i++) {
            // Toy type is 0, 1 or 2, and the same value is used later as the fish type.
            int toy_type = UnityEngine.Random.Range(0, 3);
            fish_spawner.get_toy_object(toy_type, toy_attatch_points[i].gameObject);
            toy_spawned_list.Add(toy_type);
        }
    }

    public void destroy_toy_and_summon_fish() {
        // Outside fighting the list is emptied first, so the loop spawns no fish.
        if (state != manager_state.fighting) {
            toy_spawned_list.Clear();
        }
        for (int i = 0; i < toy_spawned_list.Count; i++) {
            fish_spawner.get_fish_object(toy_spawned_list[i], fish_spawn_position, fish_float_box);
        }
        toy_spawned_list.Clear();
    }

    public void play_boom_particle() {
        boom_particle.Play();
    }
}
