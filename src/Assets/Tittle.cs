using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Tittle : MonoBehaviour
{
    public Text taikenban_text;
    // Start is called before the first frame update
    void Start()
    {
        Global.taikenban = true; //体験版かどうか
        // Starts a new run: the first stage, and 4 lives, which Score raises to 5.
        Global.stage = 1;
        Global.life = 4;
        if (!Global.taikenban)
        {
            taikenban_text.text = "";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0)  || Input.GetButtonDown("Fire1"))
        {
            // stages[1] is the first playable scene.
            SceneManager.LoadScene(Global.stages[Global.stage]);
        }
    }
}
