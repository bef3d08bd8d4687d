using UnityEngine;

/// <summary>
/// Moves the van traffic car along its local up axis at the "speed8" setting.
/// </summary>
public class vanca : MonoBehaviour {
    public float speed8;
    // Use this for initialization
    void Start () {
        speed8 = PlayerPrefs.GetFloat("speed8");
    }
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so any change to the setting applies to cars already on the road.
        speed8 = PlayerPrefs.GetFloat("speed8");
        transform.Translate(Vector3.up * speed8 * Time.deltaTime);
    }
}
