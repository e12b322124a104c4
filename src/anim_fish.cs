/*
 * Owns the fish currently shown: Set_Fish replaces any previous instance with one built from the
 * fish data and caches its Animator and prefab_fish, while a global initiate refresh removes it
 * and requests the idle trigger. Animation calls are ignored while no fish is set, and the splash
 * particle depends on the fish type.
 */
using UnityEngine;

public class anim_fish : MonoBehaviour {
  public enum state{ idle,initiate_fight,fight,fight_success,fight_fail,auto_fail,auto_success }

  #region var
  private GameObject  obj;
  private Animator    animator;
  public prefab_fish prefab { get; private set; }

  private data_fish_element fish;

  public ParticleSystem particle_water_cam;
  public ParticleSystem particle_water_small;
  public ParticleSystem particle_water_big;
  #endregion

  #region Init
  void Awake(){ Refresher.Initiate.AddListener(Refresh_Init); }
  private void Refresh_Init(){
    UnSet_Fish();
    Anim_Play(state.idle);
  }
  #endregion

  #region Anim
  public void Anim_Play(state trigger){
    if(animator == null){ return; }
    // The trigger name is the enum member's name, so state.fight_fail fires "fight_fail" and the
    // animator parameters must match exactly.
    animator.SetTrigger(trigger.ToString());
  }
  public void Anim_Touch(){
    if(animator == null){ return; }
    animator.SetTrigger("touch");
  }
  public float Anim_Length {
    get {
      // Reads the first clip on layer 0, so it needs a fish to be set and a clip to be playing.
      AnimatorClipInfo[] clipInfo = animator.GetCurrentAnimatorClipInfo(0);
      return clipInfo[0].clip.length;
    }
  }
  #endregion

  #region Fish
  public void Set_Fish(data_fish_element fish){
    UnSet_Fish();
    this.fish = fish;
    obj = Instantiate(fish.prefab);
    animator = obj.GetComponentInChildren<Animator>();
    prefab = obj.GetComponentInChildren<prefab_fish>();
  }
  public void UnSet_Fish(){
    if(obj != null){
      Destroy(obj);
    }
    obj = null;
    animator = null;
    prefab = null;
  }
  public void Play_Particle_Water(bool active){
    if(active){
      // Normal fish get the small splash; every other type gets the big one.
      switch(fish.type){
        case data_fish.Type.nor:
          particle_water_small.Play();
          break;
        default:
          particle_water_big.Play();
          break;
      }
    }
    else{
      particle_water_small.Stop();
      particle_water_big.Stop();
    }
  }
  #endregion
}
