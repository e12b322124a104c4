/*
 * Plays particle effects at a position from a pool kept per prefab index, reusing a stopped
 * instance when there is one and otherwise adding a new child instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class anim_particle : MonoBehaviour {
  #region var
  public List<GameObject> prefabs;
  private Dictionary<int,List<ParticleSystem>> dic = new Dictionary<int, List<ParticleSystem>>();
  #endregion

  public void Play(Vector3 position,string name){
    // The name must match a prefab's name, because First throws when nothing matches.
    GameObject prefab = prefabs.Where(pair => pair.name == name).First();
    int index = prefabs.IndexOf(prefab);
    Play(position,index);
  }
  public void Play(Vector3 position,int index){
    // An index at or past the end of the list, or an empty slot, plays nothing.
    if(prefabs.Count <= index){ return; }
    if(prefabs[index] == null){ return; }
    if(!dic.ContainsKey(index)){
      dic.Add(index,new List<ParticleSystem>());
    }
    ParticleSystem particle = null;
    if(dic[index].Count > 0){
      foreach(ParticleSystem p in dic[index]){
        if(!p.isPlaying){
          particle = p;
          break;
        }
      }
    }
    if(particle == null){
      particle = Instantiate(prefabs[index]).GetComponent<ParticleSystem>();
      particle.transform.SetParent(this.transform);
      dic[index].Add(particle);
    }
    particle.transform.position = position;
    particle.Play();
  }
}
