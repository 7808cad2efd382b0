using UnityEngine;

public class Player : MonoBehaviour
{
    public AudioSource sound;
    public AudioClip[] clip;
    // Start is called before the first frame update
    void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Gohan")
        {
            // Arrow counts tagged objects every frame, so destroying the last one triggers stage
            // clear.
            Destroy(collision.gameObject);
            sound.volume = 0.315f;
            sound.PlayOneShot(clip[0]);
        }
        
    }
    /// <summary>
    /// num indexes clip. Neko and Respawn both pass 1.
    /// </summary>
    public void Play(int num)
    {
        sound.volume = 0.3f;
        sound.PlayOneShot(clip[num]);
    }
}
