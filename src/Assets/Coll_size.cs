using UnityEngine;

public class Coll_size : MonoBehaviour
{
    SpriteRenderer spr;
    BoxCollider2D box;

    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
        box = GetComponent<BoxCollider2D>();
        
        // Fits the collider to the sprite's drawn size. This runs once, so later sprite resizes
        // are not followed.
        box.size = new Vector2(spr.size.x,spr.size.y);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
