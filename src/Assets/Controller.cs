/*
 * Runs the stage flow and gravity steering. A 7-second intro blinks the text and switches gravity
 * strength on after 2 seconds. The "STAGE CLEAR!!" and "GAME OVER" phases blink the text and,
 * after a delay, raise flags on Score, which then changes scene. Input from the pad or keyboard
 * turns the gravity direction. Gravity() must run after every change to gra_dir or gra, because it
 * is the only place that writes Physics2D.gravity and the camera rotation. Arrow sets stage_clear
 * and reads gra_dir, while Neko sets gameover.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller : MonoBehaviour
{
    public GameObject cameramap;
    private GameObject cameramap_obj;
    public bool cameramap_on;
    /// <summary>
    /// The gravity direction is in degrees. At 270 it points straight down, since cos is 0 and sin
    /// is -1.
    /// </summary>
    public float gra_dir;
    /// <summary>
    /// Stays 0 until the intro passes 2 seconds, so nothing falls during "Ready".
    /// </summary>
    public float gra;
    public float gra_rad;
    public float gra_x;
    public float gra_y;
    /// <summary>
    /// right and left grow by 0.0001 each frame while held and reset to 0 on release. A smaller
    /// nonzero value means a more recent press, which is what the turn logic below compares.
    /// </summary>
    public float right;
    public float left;
    public AudioSource sound;
    
    /// <summary>
    /// Indices 0, 1 and 2 are played for start, clear and game over, so at least three clips are
    /// needed.
    /// </summary>
    public AudioClip[] clip;
    float play_time;
    float tenmetu_time;
    Text text;
    public bool stage_clear;
    float stage_clear_time;
    float gameover_time;
    public bool gameover;

    public bool right_on;
    public bool left_on;
    Score score;
    // Start is called before the first frame update
    void Start()
    {
        score = GameObject.Find("Main").GetComponent<Score>();

        stage_clear = false;
        stage_clear_time = 0f;
        text = GameObject.Find("Ready_go").GetComponent<Text>();
        play_time = 0f;
        
        sound = GetComponent<AudioSource>();
        sound.volume = 0.6f;
        sound.PlayOneShot(clip[0]);
        gra_dir = 270f;
       
        gra = 0f;
        cameramap_obj = Instantiate(cameramap);
        cameramap_on = true;
        
        Gravity();
    }

    // Update is called once per frame
    void Update()
    {
        if (play_time < 7f)
        {
            play_time += Time.deltaTime;
            tenmetu_time += Time.deltaTime;
            // tenmetu_time cycles from 0 to 1 second, and the text shows only during the first 0.7
            // seconds of each cycle.
            if (tenmetu_time > 0.7f)
            {
                text.enabled = false;
            }
            else
            {
                text.enabled = true;
            }
            if (tenmetu_time > 1f)
            {
                tenmetu_time = 0f;
            }
            // From 2 seconds until the intro ends, this block runs every frame, re-applying gra =
            // 2 and "GO !!".
            if (play_time > 2f)
            {
                gra = 2f;
                text.text = "GO !!";
                Gravity();
            }
            if (play_time > 6f)
            {
                text.enabled = false;
            }
        }
        if (stage_clear)
        {
            // A zero timer marks the first frame of this phase. The sound and message therefore
            // trigger once, because the timer is incremented right after.
            if(stage_clear_time == 0f)
            {
                // The blink cycle restarts so the message begins visible.
                tenmetu_time = 0f;
                text.text = "STAGE CLEAR!!";
                text.enabled = true;
                sound.volume = 0.75f;
                sound.PlayOneShot(clip[1]);
            }
            stage_clear_time += Time.deltaTime;
            tenmetu_time += Time.deltaTime;
            if (tenmetu_time > 0.7f)
            {
                text.enabled = false;
            }
            else
            {
                text.enabled = true;
            }
            if (tenmetu_time > 1f)
            {
                tenmetu_time = 0f;
            }
            // After 8 seconds of clear, Score loads the next scene, but only if game over has not
            // also started.
            if(!gameover && stage_clear_time > 8f)
            {
                score.stage_clear = true;
            }

        }
        if (gameover)
        {
            // gameover_time is never set in Start and relies on the field's default of 0.
            if (gameover_time == 0f)
            {
                sound.volume = 0.6f;
                sound.PlayOneShot(clip[2]);
                text.text = "GAME OVER";
                text.enabled = true;
            }
            gameover_time += Time.deltaTime;
            tenmetu_time += Time.deltaTime;
            if (tenmetu_time > 0.7f)
            {
                text.enabled = false;
            }
            else
            {
                text.enabled = true;
            }
            if (tenmetu_time > 1f)
            {
                tenmetu_time = 0f;
            }
            // After 5 seconds, Score returns to scene index 0.
            if (gameover_time > 5f)
            {
                score.game_over = true;
            }
        }

        // The flags are cleared each frame and then OR-ed from the pad axis and the keyboard axis,
        // so either input turns.
        right_on = false;
        left_on = false;
        float stick_x = Input.GetAxis("Pad_plus_x");
        if (stick_x > 0) 
        {
            right_on = true;
        }
        if (stick_x < 0)
        {
            left_on = true;
        }
        float horizontal = Input.GetAxisRaw("Horizontal");
        if(horizontal > 0)
        {
            right_on = true;
        }
        if(horizontal < 0)
        {
            left_on = true;
        }
        //RとLのボタンを同時押し制御しようと色々やってます！

        if (right_on)
        {
            right += 0.0001f;
        }
        else
        {
            right = 0f;
        }
        if (left_on)
        {
            left += 0.0001f;
        }
        else
        {
            left = 0f;
        }
        if (Input.GetButtonDown("Fire1"))
        {
            print("fire");
            if (cameramap_on)
            {
                cameramap_obj.SetActive(false);
                cameramap_on = false;
            }
            else
            {
                cameramap_obj.SetActive(true);
                cameramap_on = true;
            }

        }
        if(right > 0f)
        {
            // Right turns only if it was pressed more recently than left, or left is not held. For
            // example, with right held 10 frames (0.001) and left held 3 frames (0.0003), only
            // left turns. If both were pressed on the same frame, the values are equal and neither
            // turns.
            if (right < left || left == 0f)
            {
                // Turns at 60 degrees per second, scaled by frame time.
                gra_dir += 60f * Time.deltaTime;
                Gravity();
            }
        }
        if (left > 0f)
        {
            if (left < right || right == 0f)
            {
                gra_dir -= 60f * Time.deltaTime;
                Gravity();
            }
        }
        
    }
    /// <summary>
    /// Worked example: gra_dir 270 and gra 2 give gravity (0, -2), and the camera z rotation is
    /// 360, which is upright. The camera is rotated by gra_dir + 90 so that gravity always appears
    /// to point down on screen.
    /// </summary>
    void Gravity()
    {
        gra_rad = gra_dir * Mathf.Deg2Rad;
        gra_x = Mathf.Cos(gra_rad);
        gra_y = Mathf.Sin(gra_rad);
        
        Physics2D.gravity = new Vector3(gra_x * gra,gra_y * gra,0f);
        Camera.main.transform.localEulerAngles = new Vector3(0f,0f,gra_dir + 90f);
    }
}
