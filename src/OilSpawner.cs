using UnityEngine;
using System.Collections;

/// <summary>
/// Every 7 seconds spawns one of the first two objs at one of four fixed lane positions.
/// </summary>
public class OilSpawner : MonoBehaviour {
    public GameObject[] objs;
    int carNo;
    int carNo2;
    int carNo3;
    int carNo4;
    int deac;
    public float minPos = -1.9f, maxPos = 1.5f;
    // Use this for initialization
    void Start () {
      StartCoroutine("oil2");
    }

    IEnumerator oil2()
    {
       
        while (true)
        {
           
            // The wait comes first, so the first spill appears 7 s after start.
            yield return new WaitForSeconds(7.0f);
            // The int Range excludes its upper bound: deac is 0 to 3, one per lane.
            deac  = UnityEngine.Random.Range(0, 4);
            if (deac == 0)
            {
                Vector3 scr = new Vector3(-1.87f, 6f, 0);
                // Only objs[0] and objs[1] are ever used; the array needs at least two entries.
                carNo = UnityEngine.Random.Range(0, 2);

                Instantiate(objs[carNo], scr, transform.rotation);
            }
            else if (deac == 1)
            {
                Vector3 scr = new Vector3(-0.78f, 7.5f, 0);
                carNo2 = UnityEngine.Random.Range(0, 2);

                Instantiate(objs[carNo2], scr, transform.rotation);
            }

            else if (deac == 2)
            {
                Vector3 scr = new Vector3(0.3f, 6f, 0);
                carNo3 = UnityEngine.Random.Range(0, 2);
 
                Instantiate(objs[carNo3], scr, transform.rotation);
            }
            else
            {
                Vector3 scr = new Vector3(1.38f, 8f, 0);
                carNo4 = UnityEngine.Random.Range(0, 2);

                Instantiate(objs[carNo4], scr, transform.rotation);
            }
        }
    }
}
