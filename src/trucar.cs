using UnityEngine;

/// <summary>
/// Moves the truck traffic car along its local up axis at the "speed7" setting.
/// </summary>
public class trucar : MonoBehaviour {
    public float speed7;
    // Use this for initialization
    void Start () {
        speed7 = PlayerPrefs.GetFloat("speed7");
    }
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so any change to the setting applies to cars already on the road.
        speed7 = PlayerPrefs.GetFloat("speed7");
        transform.Translate(Vector3.up * speed7 * Time.deltaTime);
    }
}
