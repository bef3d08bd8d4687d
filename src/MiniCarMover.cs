using UnityEngine;

/// <summary>
/// Moves the mini traffic car along its local up axis at the "speed3" setting.
/// </summary>
public class MiniCarMover : MonoBehaviour {
    public float speed3;
   // Use this for initialization
    void Start () {
        speed3 = PlayerPrefs.GetFloat("speed3");
    }
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so any change to the setting applies to cars already on the road.
        speed3 = PlayerPrefs.GetFloat("speed3");
        transform.Translate(Vector3.up * speed3 * Time.deltaTime);
    }
}
