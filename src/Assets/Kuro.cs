/*
 * Pushes this object and the player apart when they come within 1 unit, unless this object's Neko
 * is dead. It also launches the object toward the player after it has touched "Wall_map" for over
 * 2 seconds.
 */
using UnityEngine;

public class Kuro : MonoBehaviour
{
    float kyori;
    GameObject player;
    Vector3 player_pos;
    Vector3 self_pos;
    float wall_stay_time;
    AudioSource sound;
    Rigidbody2D rb;
    Neko neko;
    // Start is called before the first frame update
    void Start()
    {
        neko = GetComponent<Neko>();
        rb = GetComponent<Rigidbody2D>();
        player = GameObject.Find("Player");
        sound = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        self_pos = transform.position;
        player_pos = player.transform.position;
        kyori = (player_pos - self_pos).magnitude;
        if(kyori < 1f && !neko.death)
        {
            Rigidbody2D player_rb = player.GetComponent<Rigidbody2D>();
            // The push scales with distance. At 0.5 units apart, the player moves away at 2.5 and
            // this object at 1.0.
            Vector3 player_vel = (player_pos - self_pos) * 5f;
            Vector3 self_vel = (self_pos - player_pos) * 2f;
            player_rb.velocity = player_vel;
            rb.velocity = self_vel;
            // The check avoids restarting the sound every frame while the two stay close.
            if (!sound.isPlaying)
            {
                sound.Play();
            }

        }
        
    }
    private void OnCollisionStay2D(Collision2D others)
    {
        if(others.gameObject.name == "Wall_map")
        {
            wall_stay_time += Time.deltaTime;
        }
        // player_pos is the value from the last Update. After launching at speed 3, the timer
        // resets so the next launch needs another 2 seconds of contact.
        if (wall_stay_time > 2f)
        {
            Vector3 wall_vel = (player_pos - transform.position);
            GetComponent<Rigidbody2D>().velocity = wall_vel.normalized * 3f;
            wall_stay_time = 0f;
        }
        
    }
}
