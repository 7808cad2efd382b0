using UnityEngine;

public class Mask : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Hides only the sprite; the object and its other components stay active.
        GetComponent<SpriteRenderer>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
