/*
 * Tracks the run's score and drives difficulty from it. Each collision reported to this object
 * destroys the other object and, until game over is flagged, adds one to the count of cars. Update
 * watches that count and, at set thresholds, raises the track speed, shortens the spawner's delay
 * and writes new per-car speeds to PlayerPrefs, which the car movers read every frame. It also
 * handles pause, the jump counter that grows with the score, the end-of-run panels with the saved
 * best score, and the menu, replay and quit buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Destroyer : MonoBehaviour {

    /// <summary>
    /// Indices 0 to 2 are shown by pause and 1 to 8 by game over, so the array needs at least nine
    /// entries.
    /// </summary>
    public GameObject[] GameObj;
    public Text score;
    public Text jumps;
    public Text best;
    public Text cursc;
    /// <summary>
    /// Cars passed this run; it is public, so its start value comes from the inspector and sets the
    /// first score shown.
    /// </summary>
    public int cars;
    private bool gameOver;
    /// <summary>
    /// Starts at 1; jump2 spends one and each fifth counted car adds one.
    /// </summary>
    private int jump = 1;
    /// <summary>
    /// Last count handled by Update; it starts at 0, so a count of 0 is treated as already handled.
    /// </summary>
    private int checkedCars;

  
    void Start()
    {
        gameOver = false;
        // Time.timeScale is global and survives scene loads, so without this a scene loaded while
        // paused would start frozen.
        Time.timeScale = 1;
        score.text = cars.ToString();
        jumps.text = jump.ToString();
        Admanager.Instance.ShowBan();
    }

    public void Play()
    {
        SceneManager.LoadScene("level1");
    }

    void Update()
    {

        // Each count is checked on the first frame it is seen only, so the increases below apply
        // once at each threshold.
        if (cars == checkedCars) return;
        checkedCars = cars;
        // Speeds are written under keys speed1 to speed8; CarMover reads speed2 and ambul reads
        // speed1 every frame, so new values apply on the next frame. Nothing in Start resets these
        // keys.
        if (cars == 50)
        {
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            track.speed = 0.6F;

            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            spawner.delayTimer = 4.8F;

            PlayerPrefs.SetFloat("speed1", 2.5F);
            PlayerPrefs.SetFloat("speed2", 2.8F);
            PlayerPrefs.SetFloat("speed3", 3.1F);
            PlayerPrefs.SetFloat("speed4", 3.2F);
            PlayerPrefs.SetFloat("speed5", 5.2F);
            PlayerPrefs.SetFloat("speed6", 4.4F);
            PlayerPrefs.SetFloat("speed7", 3.1F);
            PlayerPrefs.SetFloat("speed8", 2.1F);

        }
        if (cars == 100)
        {
            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            // From here on the spawner also draws prefab indices 1, 3 and 6.
            spawner.changeyes();
            spawner.delayTimer = 4.7F;
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            track.speed = 0.7F;

            PlayerPrefs.SetFloat("speed1", 2.7F);
            PlayerPrefs.SetFloat("speed2", 2.9F);
            PlayerPrefs.SetFloat("speed3", 3.2F);
            PlayerPrefs.SetFloat("speed4", 3.4F);
            PlayerPrefs.SetFloat("speed5", 5.2F);
            PlayerPrefs.SetFloat("speed6", 4.5F);
            PlayerPrefs.SetFloat("speed7", 3.1F);
            PlayerPrefs.SetFloat("speed8", 2.2F);

        }
        if (cars == 200)
        {
            // Worked through from the 0.7 set at 100: 0.704 at 200, then 1.004 at 501, 1.404 at
            // 1001, 1.904 at 1501, 2.504 at 2501 and 3.204 at 5001, if each threshold is reached
            // in turn.
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            // This block adds to speed instead of assigning it.
            track.speed = track.speed + 0.004f;
            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            spawner.delayTimer = 4.5F;
            PlayerPrefs.SetFloat("speed1", 2.8F);
            PlayerPrefs.SetFloat("speed2", 3F);
            PlayerPrefs.SetFloat("speed3", 3.3F);
            PlayerPrefs.SetFloat("speed4", 3.5F);
            PlayerPrefs.SetFloat("speed5", 5.3F);
            PlayerPrefs.SetFloat("speed6", 4.6F);
            PlayerPrefs.SetFloat("speed7", 3.2F);
            PlayerPrefs.SetFloat("speed8", 2.3F);
        }
        // Matches only 501. The later ranges work the same way at 1001, 1501, 2501 and 5001.
        if (cars > 500 && cars < 502)
        {
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            track.speed = track.speed + 0.3f;
            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            // The spawner delay falls in steps: 4.8 at 50, 4.7 at 100, 4.5 at 200, then 4.3, 4.1,
            // 4.0, 3.8 and 3.6 at the later thresholds.
            spawner.delayTimer = 4.3F;
            PlayerPrefs.SetFloat("speed1", 2.9F);
            PlayerPrefs.SetFloat("speed2", 3.1F);
            PlayerPrefs.SetFloat("speed3", 3.4F);
            PlayerPrefs.SetFloat("speed4", 3.6F);
            PlayerPrefs.SetFloat("speed5", 5.4F);
            PlayerPrefs.SetFloat("speed6", 4.7F);
            PlayerPrefs.SetFloat("speed7", 3.3F);
            PlayerPrefs.SetFloat("speed8", 2.4F);
        }
        if (cars > 1000 && cars < 1002)
        {
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            track.speed = track.speed + 0.4f;
            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            spawner.delayTimer = 4.1F;
            PlayerPrefs.SetFloat("speed1", 3.1F);
            PlayerPrefs.SetFloat("speed2", 3.3F);
            PlayerPrefs.SetFloat("speed3", 3.6F);
            PlayerPrefs.SetFloat("speed4", 3.8F);
            PlayerPrefs.SetFloat("speed5", 5.5F);
            PlayerPrefs.SetFloat("speed6", 4.9F);
            PlayerPrefs.SetFloat("speed7", 3.5F);
            PlayerPrefs.SetFloat("speed8", 2.6F);
        }
        if (cars > 1500 && cars < 1502)
        {
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            track.speed = track.speed + 0.5f;
            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            spawner.delayTimer = 4F;
            PlayerPrefs.SetFloat("speed1", 3.3F);
            PlayerPrefs.SetFloat("speed2", 3.5F);
            PlayerPrefs.SetFloat("speed3", 3.8F);
            PlayerPrefs.SetFloat("speed4", 3.9F);
            PlayerPrefs.SetFloat("speed5", 5.6F);
            PlayerPrefs.SetFloat("speed6", 4.9F);
            PlayerPrefs.SetFloat("speed7", 3.6F);
            PlayerPrefs.SetFloat("speed8", 2.8F);
        }
        if (cars > 2500 && cars < 2502)
        {
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            track.speed = track.speed + 0.6f;
            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            spawner.delayTimer = 3.8F;
            PlayerPrefs.SetFloat("speed1", 3.5F);
            PlayerPrefs.SetFloat("speed2", 3.7F);
            PlayerPrefs.SetFloat("speed3", 4F);
            PlayerPrefs.SetFloat("speed4", 4.1F);
            PlayerPrefs.SetFloat("speed5", 5.8F);
            PlayerPrefs.SetFloat("speed6", 5F);
            PlayerPrefs.SetFloat("speed7", 3.8F);
            PlayerPrefs.SetFloat("speed8", 3.1F);
        }
        if (cars > 5000 && cars < 5002)
        {
            trackMove track = FindObjectOfType(typeof(trackMove)) as trackMove;
            track.speed = track.speed + 0.7f;
            CarSpawner spawner = FindObjectOfType(typeof(CarSpawner)) as CarSpawner;
            spawner.delayTimer = 3.6F;
            PlayerPrefs.SetFloat("speed1", 3.7F);
            PlayerPrefs.SetFloat("speed2", 3.9F);
            PlayerPrefs.SetFloat("speed3", 4.2F);
            PlayerPrefs.SetFloat("speed4", 4.4F);
            PlayerPrefs.SetFloat("speed5", 6F);
            PlayerPrefs.SetFloat("speed6", 5.3F);
            PlayerPrefs.SetFloat("speed7", 4.1F);
            PlayerPrefs.SetFloat("speed8", 3.4F);
        }
    }

    public void Pause()
    {
        // Exact checks on 1 and 0 toggle between them; any other time scale leaves the pause state
        // untouched.
        if (Time.timeScale == 1)
        {
            Time.timeScale = 0;
            GameObj[0].SetActive(true);
            GameObj[1].SetActive(true);
            GameObj[2].SetActive(true);
        }
        else if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            GameObj[0].SetActive(false);
            GameObj[1].SetActive(false);
            GameObj[2].SetActive(false);
        }
    }
    
    public void jump2()
    {   
        // Example: with no jumps used, 10 counted cars give 1 + 2 = 3 jumps; at 0 a press does
        // nothing.
        if (jump > 0)
        {
            jump = jump -1;
            jumps.text = jump.ToString();
            carController car = FindObjectOfType(typeof(carController)) as carController;
            car.jump();
        }
    }

    public void Menu()
    {
        SceneManager.LoadScene("Main");
    }

    public void Exit()
    {
        Application.Quit();
    }

    public void gameOverActivated()
    {
        gameOver = true;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
                    
           // Once gameOver is set, each further collision shows the end panels and refreshes the
           // score texts; the other object is destroyed either way.
           if (gameOver)
           {
            GameObj[1].SetActive(true);
            GameObj[2].SetActive(true);
            GameObj[3].SetActive(true);
            GameObj[4].SetActive(true);
            GameObj[5].SetActive(true);
            GameObj[6].SetActive(true);
            GameObj[7].SetActive(true);
            GameObj[8].SetActive(true);
            // best shows the value read before saving, so on a new record it shows the previous
            // best while cursc shows this run's count.
            float bestScore = PlayerPrefs.GetFloat("score");
            if (cars > bestScore)
            {
                // Stored as a float under score; the menu compares it with the unlock costs.
                PlayerPrefs.SetFloat("score", cars);
            }
            cursc.text = cars.ToString();
            best.text = bestScore.ToString();

        }

            Destroy(col.gameObject);

            if (!gameOver)
            {
                // Counting stops once gameOver is set, so the final count is the one at that
                // moment.
                cars++;
                score.text = cars.ToString();

              if(cars % 5 == 0)  
                {
                    jump++;
                    jumps.text = jump.ToString();
                }

                

        }

        

    }



}
