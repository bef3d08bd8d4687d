using UnityEngine;

/// <summary>
/// Moves the police traffic car along its local up axis at the "speed6" setting.
/// </summary>
public class polcar : MonoBehaviour {
    public float speed6;
    // Use this for initialization
    void Start () {
        speed6 = PlayerPrefs.GetFloat("speed6");
    }
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so any change to the setting applies to cars already on the road.
        speed6 = PlayerPrefs.GetFloat("speed6");
        transform.Translate(Vector3.up * speed6 * Time.deltaTime);
    }
}
