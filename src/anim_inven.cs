/*
 * Keeps the inventory skin model at the ship's inventory anchor, rebuilding it only when the
 * selected inventory skin changes, and follows the anchor each late update once the player is
 * loaded.
 */
using UnityEngine;

public class anim_inven : MonoBehaviour {
  private GameObject myObj;
  private data_skin_element mySkin;

  void Awake(){ Refresher.Skin.AddListener(Refresh_Skin); }
  private void LateUpdate(){
    if(!player.isLoaded){ return; }
    this.transform.position = anim.ins.ship.myObj_prefab.pos_inven.transform.position;
  }
  public void Refresh_Skin(){
    if(mySkin == player.ins.skin.selected[data_skin.Type.inven]){ return; }
    if(myObj != null){ Destroy(myObj); }
    mySkin = player.ins.skin.selected[data_skin.Type.inven];
    myObj = Instantiate(mySkin.prefab);
    myObj.transform.parent = this.transform;
    myObj.transform.localPosition = Vector3.zero;
  }
}
