/*
 * Spawns hazard pickups on the road at random. Every 7 seconds the spawnOil coroutine picks one of
 * four lanes and instantiates one of the first two prefabs in objs at that lane's fixed point,
 * using this spawner's rotation. The loop never exits, so spawning goes on while this component
 * stays active.
 */
using UnityEngine;
using System.Collections;

public class OilSpawner : MonoBehaviour {
    public GameObject[] objs;
    int objNo;
    int objNo2;
    int objNo3;
    int objNo4;
    int lane;
    public float minPos = -1.9f, maxPos = 1.5f;
    // Use this for initialization
    void Start () {
      // The coroutine is started by its string name.
      StartCoroutine("spawnOil");
    }

    IEnumerator spawnOil()
    {
       
        while (true)
        {
           
            // The wait comes before each spawn, so nothing appears until 7 seconds after Start.
            yield return new WaitForSeconds(7.0f);
            // The int Range excludes its upper bound, so lane is 0 to 3.
            lane = UnityEngine.Random.Range(0, 4);
            if (lane == 0)
            {
                Vector3 spawnPos = new Vector3(-1.87f, 6f, 0);
                // Range(0, 2) yields 0 or 1, so only objs[0] and objs[1] are ever used, and objs
                // needs at least two entries.
                objNo = UnityEngine.Random.Range(0, 2);

                Instantiate(objs[objNo], spawnPos, transform.rotation);
            }
            else if (lane == 1)
            {
                Vector3 spawnPos = new Vector3(-0.78f, 7.5f, 0);
                objNo2 = UnityEngine.Random.Range(0, 2);

                Instantiate(objs[objNo2], spawnPos, transform.rotation);
            }

            else if (lane == 2)
            {
                Vector3 spawnPos = new Vector3(0.3f, 6f, 0);
                objNo3 = UnityEngine.Random.Range(0, 2);
 
                Instantiate(objs[objNo3], spawnPos, transform.rotation);
            }
            else
            {
                Vector3 spawnPos = new Vector3(1.38f, 8f, 0);
                objNo4 = UnityEngine.Random.Range(0, 2);

                Instantiate(objs[objNo4], spawnPos, transform.rotation);
            }
        }
    }
}
