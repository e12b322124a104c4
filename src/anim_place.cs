/*
 * Animates the landmark for the ship's current place through a cycle. Hidden at the start point,
 * it grows in, slides to the centre, waits there while the place is unchanged, then slides to the
 * end, shrinks away and resets. A new model is built only when none is shown, the ship's place
 * differs from the last one, and the arrived check passes. The target steps in fixed moves while
 * the transform eases toward it each frame.
 */
using UnityEngine;

public class anim_place : MonoBehaviour {
  #region var
  private Vector3 pos_target;
  public Vector3 pos_start;
  public Vector3 pos_center;
  public Vector3 pos_end;
  public float speed_move;
  public float speed_scale;

  private GameObject obj_place;
  private data_place_element place_now;

  private bool arrived {
    get{
      if(player.ins.ship.moving){
        return false;
      }
      // For harbor, special, monument and farm places, the ship counts as arrived only while the
      // game is idle, searching or going from sleep to idle; for other place types it counts as
      // arrived once the ship stops.
      if(player.ins.ship.place.type == data_place.Type.harbor || player.ins.ship.place.type == data_place.Type.special || player.ins.ship.place.type == data_place.Type.monument || player.ins.ship.place.type == data_place.Type.farm){
        if(game.ins.state_now != game.state.idle && game.ins.state_now != game.state.search && game.ins.state_now != game.state.sleepToIdle){ return false; }
      }
      return true;
    }
  }
  #endregion

  #region Unity
  void Awake(){
    Refresher.Initiate.AddListener(Reset);
  }
  private void Start(){
    Reset();
  }
  private void Update(){
    Update_Main();
    Update_Pos();
  }
  void Update_Main(){
    // The branch follows where the target x lies: before the centre, at the centre, before the
    // end, or at the end; clamping exactly to pos_center and pos_end makes the equality branches
    // reachable.
    if(pos_target.x < pos_center.x){
      if(place_now != null){
        if(this.transform.localScale.x < 1){
          float scale = this.transform.localScale.x + speed_scale * Time.deltaTime;
          if(scale >= 1){
            scale = 1;
          }
          this.transform.localScale = Vector3.one * scale;
        }
        else{
          pos_target += Vector3.right * speed_move * Time.deltaTime;
          if(pos_target.x >= pos_center.x){
            pos_target = pos_center;
          }
        }
      }
      else if(place_now != player.ins.ship.place && player.ins.ship.place != null && arrived){
        if(obj_place != null){ Destroy(obj_place); }
        obj_place = Instantiate(player.ins.ship.place.prefab);
        obj_place.transform.SetParent(this.transform);
        obj_place.transform.localPosition = Vector3.zero;
        obj_place.transform.localScale = Vector3.one;
        place_now = player.ins.ship.place;
      }
    }
    else if(pos_target.x == pos_center.x){
      if(place_now != player.ins.ship.place){
        pos_target += Vector3.right * speed_move * Time.deltaTime;
      }
    }
    else if(pos_target.x < pos_end.x){
      pos_target += Vector3.right * speed_move * Time.deltaTime;
      if(pos_target.x >= pos_end.x){
        pos_target = pos_end;
      }
    }
    else if(pos_target.x == pos_end.x){
      if(this.transform.localScale.x > 0){
        float scale = this.transform.localScale.x - speed_scale * Time.deltaTime;
        if(scale <= 0){
          scale = 0;
        }
        this.transform.localScale = Vector3.one * scale;
      }
      else{
        Reset();
      }
    }
  }
  void Update_Pos(){
    if(this.transform.position != pos_target){
      this.transform.position = Vector3.Lerp(this.transform.position,pos_target,Time.deltaTime * 2);
    }
  }
  void Reset(){
    place_now = null;
    pos_target = pos_start;
    this.transform.position = pos_start;
    this.transform.localScale = Vector3.zero;
  }
  #endregion
}
