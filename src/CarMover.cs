/*
 * Moves the object along its local up axis each frame at PlayerPrefs speed2, read again every
 * frame.
 */
using UnityEngine;

public class CarMover : MonoBehaviour {
    public float speed2;

    private void Start()
    {
        speed2 = PlayerPrefs.GetFloat("speed2");
       
    }

    void Update()
    {
        speed2 = PlayerPrefs.GetFloat("speed2");
        transform.Translate(Vector3.up * speed2 * Time.deltaTime);
    }
}
