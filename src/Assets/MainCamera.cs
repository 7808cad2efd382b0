using UnityEngine;

public class MainCamera : MonoBehaviour
{
    private GameObject player_obj;
    private Vector3 player_pos;
    // Start is called before the first frame update
    void Start()
    {
        player_obj = GameObject.Find("Player");
    }

    // Update is called once per frame
    void Update()
    {
        player_pos = player_obj.transform.position;
        // Follows the player on X and Y only. The roll is set by Controller.Gravity.
        transform.position = new Vector3(player_pos.x,player_pos.y,-10f);
    }
}
