/*
 * Points this object at a "Gohan"-tagged target near the player and tells the Controller when no
 * such targets remain. Start picks one target at random. Each Update then tests one more random
 * candidate and keeps it only if it is closer than the current one, so the arrow settles on nearer
 * targets over several frames. The arrow's rotation is offset by the Controller's gravity
 * direction.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public GameObject player;
    public GameObject[] gohans;
    public float near;
    public GameObject near_gohan;
    public Controller controller;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        controller = GameObject.Find("Main").GetComponent<Controller>();
        transform.localEulerAngles = new Vector3(0f, 0f, 10f);
        gohans = GameObject.FindGameObjectsWithTag("Gohan");
        int rand = Random.Range(0, gohans.Length);
        near_gohan = gohans[rand];
        near = (near_gohan.transform.position - player.transform.position).magnitude;
    }

    // Update is called once per frame
    void Update()
    {
        gohans = GameObject.FindGameObjectsWithTag("Gohan");
        if (gohans.Length == 0)
        {
            controller.stage_clear = true;
        }
        if (gohans.Length != 0)
        {
            int rand = Random.Range(0, gohans.Length);
            float gohan_dis = (gohans[rand].transform.position - player.transform.position).magnitude;
            if (gohan_dis < near)
            {
                near_gohan = gohans[rand];
                near = gohan_dis;
            }
        }
        // A destroyed target compares equal to null in Unity. Setting near this high makes the
        // next sampled candidate replace it.
        if(near_gohan == null)
        {
            near = 1e17f;
            return;
        }
        near = (near_gohan.transform.position - player.transform.position).magnitude;
        float y = near_gohan.transform.position.y - player.transform.position.y;
        float x = near_gohan.transform.position.x - player.transform.position.x;
        // With the default gra_dir of 270 the offset is zero, so a target straight above the
        // player gives 90 degrees. Any turn of gravity shifts the angle by the same amount in the
        // opposite direction.
        float ang = Mathf.Atan2(y, x) * Mathf.Rad2Deg + ( 270f - controller.gra_dir);
        transform.localEulerAngles = new Vector3(0f, 0f, ang);

    }
}
