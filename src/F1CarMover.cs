using UnityEngine;

/// <summary>
/// Moves the F1 traffic car along its local up axis at the "speed5" setting.
/// </summary>
public class F1CarMover : MonoBehaviour {
    public float speed5;
    // Use this for initialization
    void Start () {
         speed5 = PlayerPrefs.GetFloat("speed5");
    }
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so any change to the setting applies to cars already on the road.
        speed5 = PlayerPrefs.GetFloat("speed5");
        transform.Translate(Vector3.up * speed5 * Time.deltaTime);
    }
}
