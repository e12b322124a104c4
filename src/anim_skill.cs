/*
 * Keeps the selected skill skin model at the ship's skill anchor, rebuilding it when the selection
 * changes, and each late update moves the skill particle to the model's pos_light child when one
 * was found.
 */
using UnityEngine;

public class anim_skill : MonoBehaviour {
  public ParticleSystem particle_skill;
  private GameObject myObj;
  private data_skin_element mySkin;
  [HideInInspector]
  public Transform pos_light;

  #region Unity
  private void LateUpdate(){
    if(!player.isLoaded){ return; }
    this.transform.position = anim.ins.ship.myObj_prefab.pos_skill.transform.position;
    if(pos_light != null){
      particle_skill.transform.position = pos_light.position;
    }
  }
  void Awake(){ Refresher.Skin.AddListener(Refresh_Skin); }
  public void Refresh_Skin(){
    if(mySkin == player.ins.skin.selected[data_skin.Type.skill]){ return; }
    if(myObj != null){ Destroy(myObj); }
    mySkin = player.ins.skin.selected[data_skin.Type.skill];
    myObj = Instantiate(mySkin.prefab);
    myObj.transform.parent = this.transform;
    myObj.transform.localPosition = Vector3.zero;
    Transform[] transforms = myObj.GetComponentsInChildren<Transform>();
    // Only the root and its active descendants are searched; the first match wins, and with no
    // match the previous value stays.
    foreach(Transform transform in transforms){
      if(transform.name == "pos_light"){
        pos_light = transform;
        break;
      }
    }
  }
  #endregion
}
