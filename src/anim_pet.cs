/*
 * Drives the pet standing on the ship. A skin refresh shows or hides it and swaps the material on
 * its renderers, Update makes it roam left and right while it is awake and not fighting, and
 * LateUpdate pins it to the character anchor plus the roam offset. The animator flags read false
 * and ignore writes while the pet is inactive.
 */
using UnityEngine;

public class anim_pet : MonoBehaviour {
  #region var
  public GameObject   obj;
  public Animator     animator;
  public ParticleSystem particle_lvUp;
  private Renderer[] _skinedRenderers;
  /// <summary>
  /// Collected once on first use, inactive children included, so hidden renderers also get the skin
  /// material.
  /// </summary>
  private Renderer[] skinedRenderers { get { if(_skinedRenderers == null){ _skinedRenderers = GetComponentsInChildren<Renderer> (true); } return _skinedRenderers; }}

  private Vector3   offset = new Vector3(0,0,0);
  private float     offset_target_x;
  private float     roam_speed = 0.3f;
  private Vector3   euler_right   = new Vector3(0,0,0);
  private Vector3   euler_left    = new Vector3(0,180,0);
  public Vector3   offset_pet;

  private bool      isActive;
  private data_skin_element skin;
  private float time_roam = 10;
  #endregion

  #region Pet
  public bool sleeping  { get{ if(!isActive){ return false; } return  animator.GetBool("sleeping");  } set{ if(isActive){ animator.SetBool("sleeping",value);  } }}
  public bool walking   { get{ if(!isActive){ return false; } return  animator.GetBool("walking");   } set{ if(isActive){ animator.SetBool("walking",value);   } }}
  public bool fighting  { get{ if(!isActive){ return false; } return  animator.GetBool("fighting");  } set{ if(isActive){ animator.SetBool("fighting",value);  } }}
  public void fighting_success () {
    // The success and fail triggers are sent only while the fighting flag is set.
    if(fighting){ animator.SetTrigger("success"); }
  }
  public void fighting_fail () {
    if(fighting){ animator.SetTrigger("fail"); }
  }
  public void Upgrade(){
    particle_lvUp.Play();
  }
  #endregion

  #region Init
  void Awake(){ Refresher.Skin.AddListener(Refresh_Skin); }
  private void Refresh_Skin(){
    isActive = player.ins.pet.isActivated;
    obj.SetActive(isActive);
    if(skin != player.ins.skin.selected[data_skin.Type.pet]){
      skin = player.ins.skin.selected[data_skin.Type.pet];
      for(int i = 0, max = skinedRenderers.Length; i < max; i++){
        skinedRenderers[i].material = skin.material;
      }
    }
  }
  #endregion

  #region Update
  void Update(){
    if(!player.isLoaded){ return; }
    if(!isActive){ return; }
    if(!sleeping){
      if(fighting){
        // Fighting and sleeping cancel any pending walk by setting the target to the current
        // offset.
        offset_target_x = offset.x;
        LookAt(0);
      }
      else{
        if(offset_target_x != offset.x){
          walking = true;
          LookAt(offset_target_x);
          // Moves toward the target at roam_speed per second and snaps onto it once the gap fits
          // within one step; at 0.3 and 60 fps, each step is 0.005.
          int sign = (offset_target_x < offset.x)?-1:1;
          float speed = Time.deltaTime * roam_speed;
          if(Mathf.Abs(offset_target_x - offset.x) > speed){
            offset.x += sign * speed;
          }
          else{
            offset.x = offset_target_x;
          }
        }
        else{
          walking = false;
          time_roam -= Time.deltaTime;
          if(time_roam <= 0){
            // After the idle countdown, picks a new target within ±1.6 of the anchor, then waits 2
            // to 5 idle seconds after reaching it; the first wait is 10 seconds.
            offset_target_x = UnityEngine.Random.Range(-1.6f,1.6f);
            time_roam = UnityEngine.Random.Range(2f,5f);
          }
        }
      }
    }
    else{
      offset_target_x = offset.x;
    }
  }
  private void LookAt(float target){
    transform.eulerAngles = (target < offset.x)?euler_left:euler_right;
  }
  private void LateUpdate(){
    if(!player.isLoaded){ return; }
    if(!isActive){ return; }
    if(anim.ins == null){ return; }
    transform.position = anim.ins.ship.myObj_prefab.pos_character.transform.position + offset + offset_pet;
  }
  #endregion

  #region Func
  /// <summary>
  /// Recentres the pet, clears any roam target and restarts the 10-second wait before setting
  /// sleeping through the global pet instance.
  /// </summary>
  public void ResetAndSleep(){
    time_roam = 10;
    offset.x = 0;
    offset_target_x = offset.x;
    transform.position = anim.ins.ship.myObj_prefab.pos_character.transform.position + offset + offset_pet;
    anim.ins.pet.sleeping = true;
    anim.ins.pet.walking = false;
  }
  #endregion
}
