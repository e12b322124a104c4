/*
 * Builds the ship model for the selected ship skin, replacing the old one only when the selection
 * changes, and exposes its prefab_ship anchors, which other components follow.
 */
using UnityEngine;

public class anim_ship : MonoBehaviour {
  #region var
  public prefab_ship myObj_prefab { get; private set; }
  private GameObject myObj;
  private data_skin_element mySkin;
  private Animator myObj_animator;
  #endregion

  #region Public
  /// <summary>
  /// Copies the ship's moving flag into the animator's move bool; it runs on place and initiate
  /// refreshes and after each skin swap, so a new model starts in the right state.
  /// </summary>
  public void Anim_Move(){ myObj_animator.SetBool("move",player.ins.ship.moving);  }
  #endregion

  #region Unity
  void Awake(){
    Refresher.Skin.AddListener(Refresh_Skin);
    Refresher.Place.AddListener(Refresh_Place);
    Refresher.Initiate.AddListener(Refresh_Initiate);
  }
  private void Refresh_Initiate(){
    Anim_Move();
  }
  private void Refresh_Place(){
    Anim_Move();
  }
  public void Refresh_Skin(){
    if(mySkin == player.ins.skin.selected[data_skin.Type.ship]){ return; }
    if(myObj != null){ Destroy(myObj); }
    mySkin = player.ins.skin.selected[data_skin.Type.ship];
    myObj = Instantiate(mySkin.prefab);
    myObj.transform.parent = this.transform;
    myObj.transform.localPosition = Vector3.zero;
    myObj_animator = myObj.GetComponent<Animator>();
    myObj_prefab = myObj.GetComponent<prefab_ship>();
    Anim_Move();
  }
  #endregion
}
