/*
 * Keeps one spawner instance that, while switched on, waits a random interval. It then places a
 * random number of pooled stardust objects at random points inside its BoxCollider's bounds,
 * passing each position to the pool. Start picks the first interval and turns spawning on. off
 * pauses spawning and resets the timer, so after on the whole current interval is waited again.
 */
using UnityEngine;

public class StardustSpawner : MonoBehaviour {

    public GameObject stardust_prefab;
    public static StardustSpawner ins;

    BoxCollider spawnBox;

    public int min_spawn_count = 1;
    public int max_spawn_count = 5;
    float spawn_time_count;
    public float min_spawn_interval = 1;
    public float max_spawn_interval = 3;
    float next_spawn_time_interval;
    SimplePool<Vector3> pool;

    bool isOn = false;

    void Awake()
    {
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            Destroy(this);
        }

        pool = new SimplePool<Vector3>(stardust_prefab, transform, true);
    }

	// Use this for initialization
	void Start () {
        spawnBox = GetComponent<BoxCollider>();
        spawn_time_count = 0f;
        next_spawn_time_interval = Random.Range(min_spawn_interval, max_spawn_interval);
        isOn = true;
	}
	
	// Update is called once per frame
	void Update () {
	    if(!isOn)
            return;

        spawn_time_count += Time.deltaTime;

        if(spawn_time_count >= next_spawn_time_interval)
        {
            // Integer Random.Range excludes its maximum, so with 1 and 5 each burst spawns 1 to 4
            // stardust, while the float intervals can reach their maximum.
            int spawn_count = Random.Range(min_spawn_count, max_spawn_count);
            spawn_dust(spawn_count);
            spawn_time_count = 0;
            next_spawn_time_interval = Random.Range(min_spawn_interval, max_spawn_interval);
        }
	}

    void spawn_dust(int spawn_count)
    {
        for(int i = 0; i < spawn_count; i++)
        {
            Vector3 spawn_pos = new Vector3(Random.Range(spawnBox.bounds.min.x, spawnBox.bounds.max.x), Random.Range(spawnBox.bounds.min.y, spawnBox.bounds.max.y), Random.Range(spawnBox.bounds.min.z, spawnBox.bounds.max.z));
            pool.Add_Use(spawn_pos);
        }
    }


    public void on()
    {
        isOn = true;
    }

    public void off()
    {
        isOn = false;
        spawn_time_count = 0f;
    }
}
