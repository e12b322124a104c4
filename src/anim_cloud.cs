/*
 * Spawns pooled cloud objects that drift right from a start point to an end point, with their
 * speed scaled by the current haste multiplier. Start places clouds already spread across the sky,
 * and Update then launches one more after each random interval. Each launch is a coroutine that
 * takes a cloud from its prefab's queue, moves it until it passes the end, and returns it to that
 * queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class anim_cloud : MonoBehaviour {
  private Dictionary<int,Queue<GameObject>> pool = new Dictionary<int,Queue<GameObject>>();

  #region var
  public GameObject[] prefabs;
  private List<Material> materials;
  private int type_last = -1;
  public Transform pos_start;
  public Transform pos_end;
  public float term_min;
  public float term_max;
  public float speed;
  public Color color;
  private float time;

  private float speed_mult { get { return player.ins.skill.Get_mult_now(data.ins.skill.haste); }}
  #endregion

  #region Cloud
  private KeyValuePair<int,GameObject> Add_Cloud(){
    int index = -1;
    // Redraws until the index differs from the last one, so two clouds of the same prefab never
    // spawn back to back; with a single prefab, index 0 is accepted at once.
    while(index < 0 || (index == type_last && prefabs.Length > 1)){
      index = UnityEngine.Random.Range(0,prefabs.Length);
    }
    type_last = index;
    if(!pool.ContainsKey(index)){
      pool.Add(index,new Queue<GameObject>());
    }
    GameObject cloud;
    if(pool[index].Count > 0){
      cloud = pool[index].Dequeue();
    }
    else{
      cloud = Instantiate(prefabs[index]);
      cloud.name = index.ToString();
      cloud.transform.parent = this.transform;
    }
    cloud.SetActive(true);
    return new KeyValuePair<int,GameObject>(index,cloud);
  }
  private void Remove_Cloud(KeyValuePair<int,GameObject> cloud){
    pool[cloud.Key].Enqueue(cloud.Value);
    cloud.Value.SetActive(false);
  }
  #endregion

  #region Unity
  void Start(){
    materials = new List<Material>();
    for(int i = 0, max = prefabs.Length; i < max; i++){
      materials.Add(prefabs[i].GetComponent<MeshRenderer>().sharedMaterial);
    }

    // Steps x back from the end by speed times a random interval, so with speed 2 and intervals of
    // 3 to 5 the first clouds sit 6 to 10 units apart, the same spacing that later spawns get.
    float x = pos_end.position.x;
    while(x > pos_start.position.x){
      x -= speed * UnityEngine.Random.Range(term_min,term_max);
      StartCoroutine(IE_Play(x));
    }

    time = UnityEngine.Random.Range(term_min,term_max);
  }
  public void Update(){
    if(!player.isLoaded){ return; }
    if(time <= 0){
      StartCoroutine(IE_Play(pos_start.position.x));
      time = UnityEngine.Random.Range(term_min,term_max);
    }
    // The timer runs faster under haste, so clouds spawn more often while they also move faster.
    time -= Time.deltaTime * speed_mult;
    for(int i = 0, max = materials.Count; i < max; i++){
      // Writes the color into each prefab's shared material every frame, so every pooled cloud of
      // that prefab picks it up.
      materials[i].SetColor("_Color",color);
    }
  }
  #endregion

  #region Play Cloud
  private IEnumerator IE_Play(float x){
    while(!player.isLoaded){ yield return null; }
    KeyValuePair<int,GameObject> cloud = Add_Cloud();
    cloud.Value.transform.position = new Vector3(x,UnityEngine.Random.Range(pos_start.position.y,pos_end.position.y),UnityEngine.Random.Range(pos_start.position.z,pos_end.position.z));
    while(cloud.Value.transform.position.x < pos_end.position.x){
      yield return null;
      cloud.Value.transform.position += Vector3.right * (speed * Time.deltaTime * speed_mult);
    }
    Remove_Cloud(cloud);
  }
  #endregion
}
