/*
 * Tracks death and respawn for the player and for other creatures sharing this script. Leaving the
 * "Ground_map" trigger, or a Respawn request, sets death. While dead, the object is pinned to its
 * death pose, the sprite blinks, and reborn_time rises at 10 per second. The player respawns or
 * ends the game at 2 seconds, while others vanish and return to their start after 5 seconds. The
 * player's death state also switches Respawn.able.
 */
using UnityEngine;

public class Neko : MonoBehaviour
{
   
    SpriteRenderer spr;
    public Vector3 start_pos;
    public Vector3 death_pos;
    public Vector3 death_ang;
    public bool death;
    public float time;
    public float reborn_time; 
    Score score;
    Respawn rp;
    public bool warp;
    public float warp_time;
    Controller controller;
    // Start is called before the first frame update
    void Start()
    {
        controller = GameObject.Find("Main").GetComponent<Controller>();
        score = GameObject.Find("Main").GetComponent<Score>();
        rp = GameObject.Find("Button").GetComponent<Respawn>();
        start_pos = gameObject.transform.position;
        spr = GetComponent<SpriteRenderer>();
        death = false;
        warp = false;
    }

    // Update is called once per frame
    void Update()
    {
        // warp is set by warp1 and cleared 0.1 seconds later. While it is set, or warp_time is
        // nonzero, warp1 refuses to teleport this object again.
        if (warp)
        {
            warp_time += Time.deltaTime;
        }
        if (warp_time > 0.1f)
        {
            warp = false;
            warp_time = 0f;
        }

        if(death)
        {
            // Overwrites the physics position every frame, so a dead object stays where it died.
            transform.position = death_pos;
            transform.localEulerAngles = death_ang;
            // The timer runs 10 times faster than real time, so the sprite toggles every 0.2
            // seconds.
            time += 10 * Time.deltaTime;
            if(time > 2f)
            {
                time = 0f;
                spr.enabled = !spr.enabled;
            }
            reborn_time += 10 * Time.deltaTime;

            // 20 here equals 2 seconds of being dead.
            if(reborn_time > 20f)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector3(0f, 0f, 0f);
                if (gameObject.name == "Player")
                {
                    time = 0f;
                    reborn_time = 0f;
                    // After game over, the timers reset and the player stays dead, so this branch
                    // repeats every 2 seconds without costing more lives.
                    if (controller.gameover) 
                    {
                        return;
                    }
                    Global.life--;
                    // Example: with life 2 the player drops to 1 and restarts at start_pos. With
                    // life 1 it drops to 0 and game over begins instead.
                    if (Global.life > 0)
                    {
                        spr.enabled = true;
                        death = false;
                        transform.position = start_pos;
                        transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        controller.gameover = true;
                        
                    }
                        
                    
                }
                if(gameObject.name != "Player")
                {
                    // Runs every frame from 2 seconds on, pinning the hidden object at its start
                    // point with its collider off until 50, which is 5 seconds.
                    death_pos = start_pos;
                    GetComponent<Collider2D>().enabled = false;
                    if(reborn_time > 50f)
                    {
                        spr.enabled = true;
                        GetComponent<Collider2D>().enabled = true;
                        death = false;
                        reborn_time = 0f;
                        time = 0f;
                        transform.position = start_pos;
                        transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    }
                }
                
            }
        }
        if(gameObject.name == "Player")
        {
            if (death)
            {
                rp.able = false;
            }
            else
                rp.able = true;
        }
        
    }
    /// <summary>
    /// Leaving the ground trigger's area counts as death. After game over the player ignores it, so
    /// the game-over sequence is not disturbed.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.name == "Ground_map")
        {
            if (name == "Player" && controller.gameover)
            {
                return;
            }
            death = true;
            death_pos = transform.position;
            death_ang = transform.eulerAngles;
            if(gameObject.name == "Player")
            {
                GetComponent<Player>().Play(1);
            }
        }
    }
}
