/*
 * Animates by swapping between sp[0] and sp[1] every frame. It teleports any "Neko"-tagged object
 * entering its trigger to another's position, which is captured once at Start. Marking Neko.warp
 * stops a warp1 at the destination from sending the object straight back, and Neko clears the mark
 * after 0.1 seconds.
 */
using UnityEngine;

public class warp1 : MonoBehaviour
{
    SpriteRenderer sr;
    public Sprite[] sp;
    int anime;
    public GameObject another;
    Vector3 another_pos;
    AudioSource sound;

    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        another_pos = another.transform.position;
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
        anime = (anime + 1) % 2;
        sr.sprite = sp[anime];

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Both warp and warp_time must be clear, so the object cannot be teleported again until
        // Neko has reset them.
        if(collision.gameObject.tag == "Neko" && !collision.gameObject.GetComponent<Neko>().warp && collision.gameObject.GetComponent<Neko>().warp_time == 0f)
        {
            collision.gameObject.transform.position = another_pos;
            collision.gameObject.GetComponent<Neko>().warp = true;
            sound.Play();
        }
    }
}
