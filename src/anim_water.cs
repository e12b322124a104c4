/*
 * Scrolls a row of water tiles to the right while the ship moves. Any tile past 1.5 tile widths is
 * recycled to one width left of the leftmost tile. The tiles' material is switched by quality.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class anim_water : MonoBehaviour {
  public enum Quality { high, low, }

  #region var
  public List<Transform> waters;
  private int waters_cnt;
  public float speed;
  public float water_offset;
  public Material mat_low;
  public Material mat_high;
  public List<SkinnedMeshRenderer> waters_renderer;
  #endregion

  #region Unity
  void Awake(){
    Refresher.Initiate.AddListener(Reset);
    waters_cnt = waters.Count;
  }
  private void Reset(){
    Vector3 move = Vector3.right * water_offset;
    for(int i = 0; i < waters_cnt; i++){
      // Lays the tiles out leftward from x = water_offset, one width apart; with an offset of 10
      // and three tiles they sit at 10, 0 and -10.
      this.waters[i].position = Vector3.zero + move - move * i;
    }
  }
  void Update(){
    if(!player.isLoaded){ return; }
    if(player.ins.ship.moving){
      Vector3 move = Vector3.right * speed * Time.deltaTime;
      for(int i = 0; i < waters_cnt; i++){
        this.waters[i].position += move;
      }
      for(int i = 0; i < waters_cnt; i++){
        if(this.waters[i].position.x > (water_offset * 1.5f)){
          // Finds the leftmost tile after this frame's move, and a tile recycled earlier in the
          // same loop counts too.
          Vector3 xPos = this.waters.OrderBy(water => water.position.x).Select(water => water.position).First();
          this.waters[i].position = xPos - Vector3.right * water_offset;
        }
      }
    }
  }
  #endregion

  #region Quality
  public void Set_Quality(Quality quality){
    int renderer_cnt = this.waters_renderer.Count;
    switch(quality){
      case Quality.high:
        for(int i = 0; i < renderer_cnt; i++){
          this.waters_renderer[i].sharedMaterial = this.mat_high;
        }
        break;
      case Quality.low:
        for(int i = 0; i < renderer_cnt; i++){
          this.waters_renderer[i].sharedMaterial = this.mat_low;
        }
        break;
    }
  }
  #endregion
}
