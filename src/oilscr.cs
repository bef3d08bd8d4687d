using UnityEngine;

/// <summary>
/// Moves an oil spill along its local up axis at the speed set on the object.
/// </summary>
public class oilscr : MonoBehaviour {
    public float speed;
   
    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.up * speed * Time.deltaTime);
    }
}
