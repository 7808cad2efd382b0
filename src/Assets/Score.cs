/*
 * Shows the life and stage text each frame and changes scene when Controller raises stage_clear or
 * game_over. Stage clear loads the next entry of Global.stages, or index 0 when taikenban is set.
 * Game over resets the stage to 0 and loads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Score : MonoBehaviour
{
    Text text;
    public bool stage_clear;
    public bool game_over;
    // Start is called before the first frame update
    void Start()
    {
        text = GameObject.Find("Stage_text").GetComponent<Text>();
        stage_clear = false;
        // Runs once per scene load that contains this component, adding one life each time.
        Global.life++;
    }

    // Update is called once per frame
    void Update()
    {
        text.text = "LIFE " + Global.life.ToString() + "     STAGE " +  Global.stage.ToString();
        if (stage_clear)
        {
            if (Global.taikenban)
            {
                stage_clear = false;
                SceneManager.LoadScene(Global.stages[0]);
            }
            else
            {
                Global.stage += 1;
                stage_clear = false;
                // The stage index is advanced before the load, so the scene that opens matches the
                // number shown in the text.
                SceneManager.LoadScene(Global.stages[Global.stage]);
            }
        }
        if (game_over)
        {
            Global.stage= 0;
            SceneManager.LoadScene(Global.stages[Global.stage]);
        }
          
    }
}
