using UnityEngine;

public class Flower : MonoBehaviour
{
    Vector3 pos;
    AudioSource sound;

    // Start is called before the first frame update
    void Start()
    {
        // Captured once, so the push origin does not follow the flower if it moves.
        pos = transform.position;
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Neko")
        {
            Vector3 neko_pos = collision.transform.position;
            Rigidbody2D rb = collision.GetComponent<Rigidbody2D>();
            // Pushes the object away at 5 times its offset from the flower, so a contact farther
            // from the centre launches faster.
            Vector3 vel = (neko_pos - pos) * 5f;
            rb.velocity = vel;
            sound.Play();
        }
        
    }
}
