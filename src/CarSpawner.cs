/*
 * Spawns waves of traffic on a fixed timer. Each time the countdown runs out, it picks one of four
 * lanes to leave empty and instantiates a randomly chosen car prefab in each of the other three,
 * each lane at its own starting height. Other code changes the delay between waves and a filter on
 * which prefabs may appear while it runs, through delayTimer and changeyes. While yess is true,
 * prefab indices 1, 3 and 6 are replaced by the next index up before spawning; once changeyes
 * clears it, all eight indices can appear.
 */
using UnityEngine;

public class CarSpawner : MonoBehaviour {

    public float minPos = -1.9f;
    public float maxPos = 1.5f;

    /// <summary>
    /// Needs at least eight entries, since every pick is Random.Range(0, 8), an index from 0 to 7.
    /// </summary>
    public GameObject[] cars;


    /// <summary>
    /// Last prefab index chosen for the lanes at x -1.87, -0.78, 0.3 and 1.38 respectively; each is
    /// overwritten before use, so only the latest wave's picks remain.
    /// </summary>
    private int carNo;
    private int carNo2;
    private int carNo3;
    private int carNo4;
    /// <summary>
    /// Which of the four lanes stays empty this wave; every branch spawns at most three cars, so a
    /// wave never fills all four lanes.
    /// </summary>
    int emptyLane;
    /// <summary>
    /// Seconds between waves. It is read in Start and each time a wave is spawned, so a value set
    /// from outside takes effect after the wave already counting down.
    /// </summary>
    public float delayTimer;
    private float timer;

    /// <summary>
    /// Gates the prefab filter: while true, indices 1, 3 and 6 are skipped. Start sets it true and
    /// changeyes sets it false.
    /// </summary>
    public bool yess;


    /// <summary>
    /// Starting the countdown at the full delay means the first wave comes one delayTimer after the
    /// scene starts, not on the first frame.
    /// </summary>
    void Start()
    {
        timer = delayTimer;
        yess = true;
    }

    /// <summary>
    /// Clears yess so that waves spawned after this call may also use prefab indices 1, 3 and 6.
    /// </summary>
    public void changeyes()
    {
        yess = false;
    }
	
	// Update is called once per frame
	void Update () {

        // Counts down by frame time; with delayTimer 4.8 at 60 frames per second, a wave spawns
        // roughly every 288 frames.
        timer = timer - Time.deltaTime;
        if (timer <= 0)
        {
            // The integer Random.Range excludes its upper bound, so emptyLane is 0 to 3: 0 leaves
            // -1.87 empty, 1 leaves -0.78, 2 leaves 0.3, 3 leaves 1.38.
            emptyLane = Random.Range(0, 4);
            // Lane 0 empty: cars go to x -0.78, 0.3 and 1.38 at heights 7.5, 6 and 8.
            if (emptyLane == 0)
            {
                Vector3 tempPos = new Vector3(-0.78f, 7.5f, 0f);
                carNo2 = Random.Range(0, 8);
                // With yess false the draw is used unchanged; only the else branch below rewrites
                // it.
                if (!yess)
                {
                }
                else
                {
                    // Steps the index up past the excluded values: 1 becomes 2, 3 becomes 4 and 6
                    // becomes 7, each in one pass, so indices 2, 4 and 7 are twice as likely as
                    // the others while the filter is on.
                    while (carNo2 == 1 || carNo2 == 3 || carNo2 == 6)
                    {
                        if (carNo2 == 8)
                        {
                            carNo2 = carNo2 - 1;
                        }

                        else
                            carNo2 = carNo2 + 1;
                    }
                }
                // Each car is created with the spawner's rotation, not the prefab's own.
                Instantiate(cars[carNo2], tempPos, transform.rotation);

                Vector3 tempPos2 = new Vector3(0.3f, 6f, 0f);
                carNo3 = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo3 == 1 || carNo3 == 3 || carNo3 == 6)
                    {
                        if (carNo3 == 8)
                        {
                            carNo3 = carNo3 - 1;
                        }

                        else
                            carNo3 = carNo3 + 1;
                    }
                }
                // Lanes are drawn independently, so the same prefab can appear in two or three
                // lanes of one wave.
                Instantiate(cars[carNo3], tempPos2, transform.rotation);

                Vector3 tempPos3 = new Vector3(1.38f, 8f, 0f);
                carNo4 = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo4 == 1 || carNo4 == 3 || carNo4 == 6)
                    {
                        if (carNo4 == 8)
                        {
                            carNo4 = carNo4 - 1;
                        }
                        else
                            carNo4 = carNo4 + 1;
                    }
                }
                Instantiate(cars[carNo4], tempPos3, transform.rotation);

                // Reloading the countdown from delayTimer here picks up any value changed since
                // the previous wave.
                timer = delayTimer;
            }
            else if (emptyLane == 1)
            {
                //-1.87     -0.78        1.38
                Vector3 tempPos = new Vector3(-1.87f, 6f, 0f);
                // Lane 1 empty: cars at x -1.87, 0.3 and 1.38, starting at heights 6, 8 and 9.5.
                carNo = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo == 1 || carNo == 3 || carNo == 6)
                    {
                        if (carNo == 8)
                        {
                            carNo = carNo - 1;
                        }
                        else
                            carNo = carNo + 1;
                    }
                }
                Instantiate(cars[carNo], tempPos, transform.rotation);

                Vector3 tempPos2 = new Vector3(0.3f, 8f, 0f);
                carNo3 = Random.Range(0, 8);
                
                if (!yess)
                {
                }
                else
                {
                    while (carNo3 == 1 || carNo3 == 3 || carNo3 == 6)
                    {
                        if (carNo3 == 8)
                        {
                            carNo3 = carNo3 - 1;
                        }
                        else
                            carNo3 = carNo3 + 1;
                    }
                }
                Instantiate(cars[carNo3], tempPos2, transform.rotation);

                Vector3 tempPos3 = new Vector3(1.38f, 9.5f, 0f);
                carNo4 = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo4 == 1 || carNo4 == 3 || carNo4 == 6)
                    {
                        if (carNo4 == 8)
                        {
                            carNo4 = carNo4 - 1;
                        }
                        else
                            carNo4 = carNo4 + 1;
                    }
                }
                Instantiate(cars[carNo4], tempPos3, transform.rotation);

                timer = delayTimer;
            }
            else if (emptyLane == 2)
            {
                // Lane 2 empty: cars at x -1.87, -0.78 and 1.38, at heights 8, 10 and 6.
                Vector3 tempPos = new Vector3(-1.87f, 8f, 0f);
                carNo = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo == 1 || carNo == 3 || carNo == 6)
                    {
                        if (carNo == 8)
                        {
                            carNo = carNo - 1;
                        }
                        else
                            carNo = carNo + 1;
                    }
                }
                Instantiate(cars[carNo], tempPos, transform.rotation);

                Vector3 tempPos2 = new Vector3(-0.78f, 10f, 0f);
                carNo2 = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo2 == 1 || carNo2 == 3 || carNo2 == 6)
                    {
                        if (carNo2 == 8)
                        {
                            carNo2 = carNo2 - 1;
                        }
                        else
                            carNo2 = carNo2 + 1;
                    }
                }
                Instantiate(cars[carNo2], tempPos2, transform.rotation);

                Vector3 tempPos3 = new Vector3(1.38f, 6f, 0f);
                carNo4 = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo4 == 1 || carNo4 == 3 || carNo4 == 6)
                    {
                        if (carNo4 == 8)
                        {
                            carNo4 = carNo4 - 1;
                        }
                        else
                            carNo4 = carNo4 + 1;
                    }
                }

                Instantiate(cars[carNo4], tempPos3, transform.rotation);
                timer = delayTimer;
            }
            else if (emptyLane == 3)
            {
                // Lane 3 empty: cars at x -1.87, -0.78 and 0.3, at heights 9, 7 and 6.5.
                Vector3 tempPos = new Vector3(-1.87f, 9f, 0f);
                carNo = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo == 1 || carNo == 3 || carNo == 6)
                    {
                        if (carNo == 8)
                        {
                            carNo = carNo - 1;
                        }
                        else
                            carNo = carNo + 1;
                    }
                }
                Instantiate(cars[carNo], tempPos, transform.rotation);

                Vector3 tempPos2 = new Vector3(-0.78f, 7f, 0f);
                carNo2 = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo2 == 1 || carNo2 == 3 || carNo2 == 6)
                    {
                        // Logs on each step of this loop; one step always clears an excluded
                        // value, so it logs at most once per pick.
                        Debug.Log("tr");
                        if (carNo2 == 8)
                        {
                            carNo2 = carNo2 - 1;
                        }
                        else
                            carNo2 = carNo2 + 1;
                    }
                }
                Instantiate(cars[carNo2], tempPos2, transform.rotation);

                Vector3 tempPos3 = new Vector3(0.3f, 6.5f, 0f);
                carNo3 = Random.Range(0, 8);
                if (!yess)
                {
                    // Logged on this pick whenever the filter is off, that is, after changeyes.
                    Debug.Log("Fa");
                }
                else
                {
                    while (carNo3 == 1 || carNo3 == 3 || carNo3 == 6)
                    {
                        Debug.Log("tt");
                        if (carNo3 == 8)
                        {
                            carNo3 = carNo3 - 1;
                        }
                        else
                            carNo3 = carNo3 + 1;
                    }
                }
                Instantiate(cars[carNo3], tempPos3, transform.rotation);

                timer = delayTimer;
            }
            else
            {
                // Fallback branch with two cars, at x -1.87 and 1.38, heights 10 and 12.
                Vector3 tempPos = new Vector3(-1.87f, 10f, 0f);
                carNo = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo == 1 || carNo == 3 || carNo == 6)
                    {
                        if (carNo == 8)
                        {
                            carNo = carNo - 1;
                        }
                        else
                            carNo = carNo + 1;
                    }
                }
                Instantiate(cars[carNo], tempPos, transform.rotation);

                Vector3 tempPos3 = new Vector3(1.38f, 12f, 0f);
                carNo4 = Random.Range(0, 8);
                if (!yess)
                {
                }
                else
                {
                    while (carNo4 == 1 || carNo4 == 3 || carNo4 == 6)
                    {
                        if (carNo4 == 8)
                        {
                            carNo4 = carNo4 - 1;
                        }
                        else
                            carNo4 = carNo4 + 1;
                    }
                }
                Instantiate(cars[carNo4], tempPos3, transform.rotation);
                timer = delayTimer;
            }

        }

     


    }


}
