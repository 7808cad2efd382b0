/*
 * Lets the player give up a life on purpose. The "r" key, joystick button 7 or a UI click calls
 * Respo, which records the current pose, plays clip 1 and sets Neko.death, leaving the respawn and
 * life loss to Neko.
 */
using UnityEngine;
using UnityEngine.UI;

public class Respawn : MonoBehaviour
{ 
    GameObject player;
    /// <summary>
    /// Neko rewrites able every frame, so input is ignored while the player is already dead.
    /// </summary>
    public bool able = true;

    void Start()
    {
        player = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (able)
        {
            if (Input.GetKeyDown("r") || Input.GetKeyDown("joystick button 7"))
            {
                Respo();
            }
        }
    }
    public void OnClick()
    {
        if(able)
            Respo();
    }
    void Respo()
    {
        player.GetComponent<Neko>().death_pos = player.transform.position;
        player.GetComponent<Neko>().death_ang = player.transform.eulerAngles;
        player.GetComponent<Player>().Play(1);
        player.GetComponent<Neko>().death = true;
    }
}
