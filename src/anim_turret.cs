/*
 * Places one turret slot, chosen by no, on the ship's matching turret anchor and shows the skin of
 * its configured type, rebuilding the model only when that skin changes. Each skin refresh also
 * activates or deactivates the turret by comparing the character's base rank with the slot's
 * required rank.
 */
using UnityEngine;

public class anim_turret : MonoBehaviour {
  #region var
  public data_skin.Type type;
  public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt no;
  private prefab_turret prefab;
  private data_skin_element skin;
  #endregion

  #region Unity
  void Awake(){ Refresher.Skin.AddListener(Refresh_Skin); }
  private void Refresh_Skin(){
    if(skin != player.ins.skin.selected[type]){
      skin = player.ins.skin.selected[type];
      if(prefab != null){ Destroy(prefab.gameObject); }
      prefab = Instantiate(skin.prefab).GetComponent<prefab_turret>();
      prefab.transform.position = this.transform.position;
      prefab.transform.SetParent(this.transform);
    }
    // For example, rank 3 against a need of 5 deactivates the turret, while equal ranks activate
    // it.
    prefab.Anim_activate(player.ins.character.base_rank >= data.ins.setting.turret[no].need_rank);
  }
  #endregion

  #region Anim
  public enum State{ attack,upgrade }
  public void Anim_Play(State state){
    if(prefab != null){ prefab.Anim_Play(state); }
  }
  #endregion

  #region Position
  private void LateUpdate(){
    if(!player.isLoaded){ return; }
    this.transform.position = anim.ins.ship.myObj_prefab.pos_turret[no].transform.position;
  }
  #endregion
}
