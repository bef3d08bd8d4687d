/*
 * Controls the player's car. Start sets the fixed traffic speeds in PlayerPrefs and picks the
 * car's sprite, scale and collider from "setcar". Update then clamps the car inside the road every
 * frame. The public Move methods steer the car by replacing its Rigidbody2D velocity. Collisions
 * start a jump, start an oil spin or end the game. The cached position field is shared by Update
 * and the jump coroutine, and the exact rest scales scale1 and scale2 decide whether an enemy hit
 * counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class carController : MonoBehaviour
{
    public float carSpeed;
    public AudioSource crash;
    
    Vector3 position;
    public float minPos = -1.9f, maxPos = 1.5f;
	Vector3 scale1, scale2;
    public Destroyer GameOverHandler;
    public Sprite[] cras;
    public Sprite[] carsss;

    void Start()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GetComponent<AudioSource>().Play();
        }
        else
        {
            GetComponent<AudioSource>().Pause();
        }

        // The mover scripts read these keys back every frame, so the values here set how fast each
        // kind of traffic moves. They are reset every time this Start runs.
        PlayerPrefs.SetFloat("speed1", 2.4f);
        PlayerPrefs.SetFloat("speed2", 2.7f);
        PlayerPrefs.SetFloat("speed3", 3f);
        PlayerPrefs.SetFloat("speed4", 3.1f);
        PlayerPrefs.SetFloat("speed5", 5.1f);
        PlayerPrefs.SetFloat("speed6", 4.4f);
        PlayerPrefs.SetFloat("speed7", 3f);
        PlayerPrefs.SetFloat("speed8", 2f);
        scale1 = new Vector3(0.8f, 0.6f, 1f);
        scale2 = new Vector3(1.8f, 1.6f, 1f);
        // "setcar" is 1-based; unset, it means car 1, as in the menu.
        int Setcar = PlayerPrefs.GetInt("setcar", 1);
        // carsss must hold at least as many sprites as the highest "setcar" value.
        GetComponent<SpriteRenderer>().sprite = carsss[Setcar - 1];

        // Cars 3 to 5 get the large scale and a resized collider, and the jump code tests the same
        // range as >= 3 and < 6.
        if (Setcar>= 3 && Setcar <=5)
        {
           transform.localScale = scale2;
            GetComponent<BoxCollider2D>().size = new Vector2(0.512543f, 1.009837f);
            GetComponent<BoxCollider2D>().offset = new Vector2(-0.001948953f, -0.007607669f);
        }
        else
        {
            transform.localScale = scale1;
        }

        crash.Pause();
        // This is the cached position that Update and jumping both write through.
        position = transform.position;

        Admanager.Instance.ShowBan2();
    }
	
    void Update()
    {
       // The clamp keeps x within minPos and maxPos and y within -2.3 and 4.3, while z is kept
       // from the cached field. For example, an x of 2.0 becomes 1.5.
       position.x = Mathf.Clamp(transform.position.x, minPos, maxPos);
        position.y = Mathf.Clamp(transform.position.y, -2.3f, 4.3f);
        transform.position = position;
    }
    public void jump()
    {
        StartCoroutine("jumping");
    }
    IEnumerator jumping()
    {
        // The collider is off and the body is kinematic while in the air, so nothing can hit the
        // car. Over 12 steps of 0.05 s the car rises 0.2 per step and its scale grows, then
        // shrinks. Update still clamps y between the steps. Here "setcar" is read with no default,
        // so an unset key gives 0, which takes the small-car branch and matches Start's default of
        // car 1.
        GetComponent<Rigidbody2D>().isKinematic = true;
        GetComponent<BoxCollider2D>().enabled = false;
        position.z = -3;
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(1.85f, 1.65f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(0.85f, 0.65f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(1.95f, 1.75f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(0.95f, 0.75f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(2f, 1.8f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 0.8f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(2.05f, 1.85f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1.05f, 0.85f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(2.1f, 1.9f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1.1f, 0.9f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(2.15f, 1.95f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1.15f, 0.95f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(2.1f, 1.9f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1.1f, 0.9f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(2.05f, 1.85f, 1f); 
        }
        else
        {
            transform.localScale = new Vector3(1.05f, 0.85f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(2f, 1.8f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 0.8f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(1.95f, 1.75f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(0.95f, 0.75f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            transform.localScale = new Vector3(1.85f, 1.65f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(0.85f, 0.65f, 1f);
        }
        transform.position = position;
        yield return new WaitForSeconds(0.05f);
        position.y += 0.2f;
        if ((PlayerPrefs.GetInt("setcar") >= 3) && (PlayerPrefs.GetInt("setcar") < 6))
        {
            // The last step sets the scale back to exactly scale2 or scale1, which the enemy-hit
            // test needs to match again.
            transform.localScale = new Vector3(1.8f, 1.6f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(0.8f, 0.6f, 1f);
        }
        transform.position = position;
        // Physics and rotation come back only after the final step.
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<Rigidbody2D>().isKinematic = false;
        GetComponent<Rigidbody2D>().freezeRotation = false;
    }

    /// <summary>
    /// The 0.3 s delay lets the crash sprite and sound show before the car is deactivated.
    /// </summary>
    IEnumerator hideAfterCrash()
    {
        yield return new WaitForSeconds(0.3f);
        gameObject.SetActive(false);
    }


    /// <summary>
    /// The car tilts 45 degrees and then -45 degrees, 0.8 s each, before it is straightened and its
    /// rotation frozen. It is started by name so that StopCoroutine("oilrot") can end it.
    /// </summary>
    IEnumerator oilrot()
    {
        GetComponent<Rigidbody2D>().rotation = 45;
        yield return new WaitForSeconds(0.8f);
        GetComponent<Rigidbody2D>().rotation = -45;
        yield return new WaitForSeconds(0.8f);
        GetComponent<Rigidbody2D>().rotation = 0;
        GetComponent<Rigidbody2D>().freezeRotation = true;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Unity names instantiated copies with a "(Clone)" suffix, so these names match the
        // spawned prefabs.
        if (col.gameObject.name == "jump(Clone)")
        {
            // Stop the oil spin and straighten the car first so a jump started during it doesn't
            // keep the tilt.
            StopCoroutine("oilrot");
            GetComponent<Rigidbody2D>().rotation = 0;
            GetComponent<Rigidbody2D>().freezeRotation = true;

            Destroy(col.gameObject);
            jump();
        }
        if (col.gameObject.name == "iol(Clone)")
        {
            Destroy(col.gameObject);
            StartCoroutine("oilrot");
        }
        if (col.gameObject.tag == "Enemy Car")
        {
              if(PlayerPrefs.GetInt("vib")== 1)
              {
                Handheld.Vibrate();
              }
            
              // A hit counts only at rest scale, so it is skipped while the jump's growing scale
              // is applied.
              if (transform.localScale == scale1 || transform.localScale == scale2)
                    {
                // Range(0, 4) picks index 0 to 3, so cras needs at least four sprites.
                int randomInt = Random.Range(0, 4);
                GetComponent<SpriteRenderer>().sprite = cras[randomInt];

                StartCoroutine("hideAfterCrash");
                if (PlayerPrefs.GetInt("Sound") == 1)
                {
                    crash.Play();
                }
                else
                {
                    crash.Pause();
                }
                GameOverHandler.gameOverActivated();
            }
        }           
    }

    public void MoveLeft()
    {
        // Each move replaces the whole velocity, so the car moves along one axis at a time until
        // another call or SetVelocityZero.
        GetComponent<Rigidbody2D>().velocity = new Vector2(-carSpeed, 0);
    }

    public void MoveRight()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(carSpeed, 0);
    }
	
    public void MoveUp()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, carSpeed);
    }

    public void MoveDown()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(0, -carSpeed);
    }

    public void SetVelocityZero()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
}
