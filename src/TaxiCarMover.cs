using UnityEngine;

/// <summary>
/// Moves the taxi traffic car along its local up axis at the "speed4" setting.
/// </summary>
public class TaxiCarMover : MonoBehaviour {
    public float speed4;
    // Use this for initialization
    void Start () {
        speed4 = PlayerPrefs.GetFloat("speed4");
    }
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so any change to the setting applies to cars already on the road.
        speed4 = PlayerPrefs.GetFloat("speed4");
        transform.Translate(Vector3.up * speed4 * Time.deltaTime);
    }
}
