using UnityEngine;

public class Global : MonoBehaviour
{
    public static bool taikenban = false;
    /// <summary>
    /// Index 0 is the title scene. Score moves one entry forward per clear.
    /// </summary>
    public static string[] stages = { "Tittle", "a", "i", "b", "c", "d", "e", "f", "g", "h", "Ending" };
    /// <summary>
    /// Title resets stage to 1 and life to 4. Score.Start adds one life per scene load.
    /// </summary>
    public static int stage = 1;
    //ここはステージ

    public static int life = 4;
    //タイトルから遷移した時につくのは5です
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
