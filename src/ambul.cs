/*
 * Moves the object up its local axis each frame at PlayerPrefs speed1, read again every frame.
 */
using UnityEngine;

public class ambul : MonoBehaviour {

    public float speed1;
   
    private void Start()
    {
        speed1 = PlayerPrefs.GetFloat("speed1");
    }

	void Update()
    {
        speed1 = PlayerPrefs.GetFloat("speed1");
        transform.Translate(Vector3.up * speed1 * Time.deltaTime);
    }
}
