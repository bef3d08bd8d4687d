/*
 * Runs the main menu. It restores the sound and vibration toggles and the selected car from
 * PlayerPrefs, shows the saved best score, and switches between three canvases. Car choices are
 * locked behind the best score, with costs of 250, 500, 1000, 2500 and 5000 for the second to
 * sixth car. Each panel switch asks Admanager for an interstitial, and the start button loads the
 * game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Menu : MonoBehaviour {

    public Canvas main;
    public Canvas setting;
    public Canvas score;
    public AudioSource menuAudio;

    /// <summary>
    /// Six labels, one per car: the selected one reads Selected, and the others show their unlock
    /// cost, with 0 for the first car.
    /// </summary>
    public Text[] cars;

    public Toggle soun;
    public Toggle vibrationToggle;

    public Text scor;


    // Use this for initialization
    void Start () {


        // The Sound key marks a first run; on that run both sound and vibration start switched on.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);
            PlayerPrefs.SetInt("vib", 1);
        }

        if(PlayerPrefs.GetInt("Sound")==1)
        {
            menuAudio.Play();
            menuAudio.volume = 1f;
            soun.isOn = true;
        }
        else
        {
            menuAudio.volume = 0f;
            soun.isOn = false;
        }
        if (PlayerPrefs.GetInt("vib") == 1)
        {
            vibrationToggle.isOn = true;
        }
        else
        {
            vibrationToggle.isOn = false;
        }

        // setcar values 2 to 6 mark that label; 1, any other value, or no key at all (GetInt gives
        // 0) marks the first car.
        if (PlayerPrefs.GetInt("setcar")== 2)
        {
            cars[1].text = "Selected";
        }
        else if (PlayerPrefs.GetInt("setcar") == 3)
        {
            cars[2].text = "Selected";
        }
        else if (PlayerPrefs.GetInt("setcar") == 4)
        {
            cars[3].text = "Selected";
        }
        else if (PlayerPrefs.GetInt("setcar") == 5)
        {
            cars[4].text = "Selected";
        }
        else if (PlayerPrefs.GetInt("setcar") == 6)
        {
            cars[5].text = "Selected";
        }
        else
        {
            cars[0].text = "Selected";
        }
        scor.text = PlayerPrefs.GetFloat("score").ToString();

        // Showing the main panel here also asks for an interstitial on entering the menu.
        ShowMainPanel();
        Admanager.Instance.ShowBan2();
    }
	


    public void setsound()
    {
        if(soun.isOn)
        {
            PlayerPrefs.SetInt("Sound", 1);
            // Turning sound off only mutes the source rather than stopping it; turning it on calls
            // Play, which restarts the clip.
            menuAudio.Play();
            menuAudio.volume = 1f;
        }
            
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            menuAudio.volume = 0f;
        }
    }
    
    /// <summary>
    /// Vibration is only stored here; this class does not read vib beyond setting the toggle.
    /// </summary>
    public void setvib()
    {
        if (vibrationToggle.isOn)
        {
            PlayerPrefs.SetInt("vib", 1);
        }
        else
            PlayerPrefs.SetInt("vib", 0);
    }

    public void SelectCar1()
    {
        PlayerPrefs.SetInt("setcar", 1);
        // Start and these Select methods are the ones that set the labels, so each rewrites all
        // six to keep exactly one Selected.
        cars[0].text = "Selected";
        cars[1].text = "250";
        cars[2].text = "500";
        cars[3].text = "1000";
        cars[4].text = "2500";
        cars[5].text = "5000";
    }
    public void SelectCar2()
    {
        // Below the cost nothing changes, not even the labels; for example, a best of 300 unlocks
        // this car but not the third.
        if (PlayerPrefs.GetFloat("score")>= 250)
        {
            PlayerPrefs.SetInt("setcar", 2);
            cars[0].text = "0";
            cars[1].text = "Selected";
            cars[2].text = "500";
            cars[3].text = "1000";
            cars[4].text = "2500";
            cars[5].text = "5000";
        }
    }
    public void SelectCar3()
    {
        if (PlayerPrefs.GetFloat("score") >= 500)
        {
            PlayerPrefs.SetInt("setcar", 3);
            cars[0].text = "0";
            cars[1].text = "250";
            cars[2].text = "Selected";
            cars[3].text = "1000";
            cars[4].text = "2500";
            cars[5].text = "5000";
        }
    }
    public void SelectCar4()
    {
        if (PlayerPrefs.GetFloat("score") >= 1000)
        {
            PlayerPrefs.SetInt("setcar", 4);
            cars[0].text = "0";
            cars[1].text = "250";
            cars[2].text = "500";
            cars[3].text = "Selected";
            cars[4].text = "2500";
            cars[5].text = "5000";
        }
    }
    public void SelectCar5()
    {
        if (PlayerPrefs.GetFloat("score") >= 2500)
        {
            PlayerPrefs.SetInt("setcar", 5);
            cars[0].text = "0";
            cars[1].text = "250";
            cars[2].text = "500";
            cars[3].text = "1000";
            cars[4].text = "Selected";
            cars[5].text = "5000";
        }
    }
    public void SelectCar6()
    {
        if (PlayerPrefs.GetFloat("score") >= 5000)
        {
            PlayerPrefs.SetInt("setcar", 6);
            cars[0].text = "0";
            cars[1].text = "250";
            cars[2].text = "500";
            cars[3].text = "1000";
            cars[4].text = "2500";
            cars[5].text = "Selected";
        }
    }
    
    public void openset()
    {
        // showVid shows an interstitial only when one is loaded, so these calls may do nothing.
        Admanager.Instance.showVid();
        setting.enabled = true;
        main.enabled = false;
        score.enabled = false;
    }

    public void openscore()
    {
        setting.enabled = false;
        main.enabled = false;
        score.enabled = true;
        Admanager.Instance.showVid();
    }

    public void ShowMainPanel()
    {
        setting.enabled = false;
        main.enabled = true;
        score.enabled = false;
        Admanager.Instance.showVid();
    }

    public void gamestart()
    {
        SceneManager.LoadScene("Level1");
    }
    public void gameexit()
    {
        Application.Quit();
    }
}
