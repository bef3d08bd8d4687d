using UnityEngine;

public class trackMove : MonoBehaviour
{
    public float speed;
    Vector2 offset;
    // Scroll main texture based on time

    void Update()
    {
            // The offset grows with time; e.g. at speed 0.5, after 10 s it is 5, which a repeating
            // texture wraps.
            offset = new Vector2(0, (Time.time) * speed);
       
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }
}
