using UnityEngine;

public class Tora : MonoBehaviour
{
    Rigidbody2D rb;
    public float power;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame, so it keeps spinning at power degrees per second after
        // collisions.
        rb.angularVelocity = power;
    }
}
