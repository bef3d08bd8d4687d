using UnityEngine;

/// <summary>
/// Moves an oil spill along its local up axis at the speed set on the object.
/// </summary>
public class oilscr : MonoBehaviour {
    public float speed;
   
    // Update is called once per frame
    void Update()
    {
        transform.Translate(new Vector3(0.0f, 1.0f, 0.0f) * speed * Time.deltaTime);
    }
}
