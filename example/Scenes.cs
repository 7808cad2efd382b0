// The host's part: lays out in code the Tittle scene and the stage that serves every stage name, with the
// objects and prefabs that the scripts look up, and runs frames with the input a player gives.
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Seconds per frame: every frame runs with this fixed delta, so one second of game time is 50
    /// frames.
    /// </summary>
    public const float step = 0.02f;

    public static void Start()
    {
        // Load calls the layout to build the scene, so the layout has to be set before the first
        // Load.
        Engine.layout = Lay;
        Engine.Load("Tittle");
    }

    public static void Wait(float seconds)
    {
        // The frame count is seconds divided by step, rounded: Wait(0.5) runs 25 frames, and
        // Wait(0.005) runs none.
        for (int i = 0; i < System.Math.Round(seconds / step); i++)
        {
            Engine.Frame(step);
        }
    }

    public static void Hold(string axis, float value, float seconds)
    {
        // Removing the axis afterwards makes GetAxis read 0 again, as when the control is let go.
        Input.axes[axis] = value;
        Wait(seconds);
        Input.axes.Remove(axis);
    }

    public static void Press(string name)
    {
        // The name stays down for exactly one frame, so GetButtonDown and GetKeyDown see it once;
        // Clear also drops any other name in the down set.
        Input.down.Add(name);
        Engine.Frame(step);
        Input.down.Clear();
    }

    public static void Click() => Press("mouse 0");

    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        GameObject obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, 0f);
        return Engine.Add(obj);
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Sound(GameObject obj, string clip)
    {
        obj.AddComponent<AudioSource>().clip = Clip(clip);
    }

    static Sprite[] Sprites(string name) => new[] { new Sprite { name = name + " 0" }, new Sprite { name = name + " 1" } };

    static GameObject Cat(string name, float x, float y)
    {
        // Cats get a solid 1 by 1 box and a body with the default gravity scale of 1, so the
        // engine's step moves them under gravity.
        GameObject cat = Make(name, x, y, "Neko");
        cat.AddComponent<Rigidbody2D>();
        cat.AddComponent<BoxCollider2D>();
        cat.AddComponent<SpriteRenderer>();
        cat.AddComponent<Neko>();
        return cat;
    }

    static GameObject Piece(string name, float x, float y, bool trigger)
    {
        GameObject piece = Make(name, x, y);
        piece.AddComponent<SpriteRenderer>();
        // Trigger boxes get enter and exit messages when an overlap starts or ends; solid boxes
        // get OnCollisionStay2D on every overlapping frame.
        piece.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return piece;
    }

    /// <summary>
    /// Engine.Load calls this with the scene name: "Tittle" builds the title, and any other name
    /// builds the same stage.
    /// </summary>
    static void Lay(string name)
    {
        if (name == "Tittle")
        {
            GameObject label = Make("Taikenban", 0f, -2f);
            label.AddComponent<Text>().text = "体験版";
            Make("Tittle", 0f, 0f).AddComponent<Tittle>().taikenban_text = label.GetComponent<Text>();
            return;
        }
        GameObject main = Make("Main", 0f, 0f);
        main.AddComponent<AudioSource>();
        Controller controller = main.AddComponent<Controller>();
        // The minimap camera, gohan and sea objects stay outside Engine.scene, where Find and the
        // frame loop do not reach them; copies made by Instantiate are added to the scene with
        // "(Clone)" appended to the name.
        controller.cameramap = new GameObject("Cameramap");
        controller.cameramap.AddComponent<Camera>();
        controller.cameramap.AddComponent<CameraMap>();
        controller.clip = new[] { Clip("ready"), Clip("clear"), Clip("gameover") };
        main.AddComponent<Score>();
        Map_Create map = main.AddComponent<Map_Create>();
        map.gohan = new GameObject("Gohan") { tag = "Gohan" };
        map.gohan.AddComponent<SpriteRenderer>();
        map.gohan.AddComponent<BoxCollider2D>().isTrigger = true;
        map.sea = new GameObject("Sea");
        map.sea.AddComponent<SpriteRenderer>();
        map.sea.AddComponent<Sea>();
        Make("Ready_go", 0f, 0f).AddComponent<Text>().text = "Ready ?";
        Make("Stage_text", 0f, 0f).AddComponent<Text>();
        // Respawn and OnScreenButton share one object, so the button's GetComponent<Respawn> finds
        // it.
        Make("Button", 0f, 0f).AddComponent<Respawn>().gameObject.AddComponent<OnScreenButton>();

        GameObject player = Cat("Player", 10.5f, 10.5f);
        player.AddComponent<AudioSource>();
        player.AddComponent<Player>().clip = new[] { Clip("eat"), Clip("death") };
        Make("Arrow", 10.5f, 10.5f).AddComponent<Arrow>();
        GameObject camera = Make("Main Camera", 10.5f, 10.5f, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<MainCamera>();
        Tilemap gohan_map = Make("Gohan_map", 0f, 0f).AddComponent<Tilemap>();
        // Tiles sit at integer cells, and the tests expect a gohan object at each cell's centre,
        // so cell (10, 7) gives (10.5, 7.5).
        gohan_map.SetTile(new Vector3Int(10, 7, 0), new TileBase { name = "gohan" });
        gohan_map.SetTile(new Vector3Int(3, 17, 0), new TileBase { name = "gohan" });
        gohan_map.SetTile(new Vector3Int(17, 3, 0), new TileBase { name = "gohan" });
        // A trigger box 20 by 20 centred at (10, 10) covers x and y from 0 to 20, so a box that
        // moves out of that square gets an OnTriggerExit2D.
        BoxCollider2D ground = Make("Ground_map", 10f, 10f).AddComponent<BoxCollider2D>();
        ground.isTrigger = true;
        ground.size = new Vector2(20f, 20f);
        Make("Wall_map", 18.5f, 18.5f).AddComponent<BoxCollider2D>();

        GameObject kuro = Cat("Kuro", 16.5f, 16.5f);
        Sound(kuro, "kuro");
        kuro.AddComponent<Kuro>();
        GameObject flower = Piece("Flower", 14.5f, 10.5f, true);
        Sound(flower, "flower");
        flower.AddComponent<Flower>();
        GameObject warp_a = Piece("warp1", 6.5f, 10.5f, true);
        // Both warps share the name warp1, so GameObject.Find("warp1") returns warp_a, the one
        // added first.
        GameObject warp_b = Piece("warp1", 10.5f, 17.5f, true);
        // Each warp is linked to the other: warp_a to warp_b and warp_b to warp_a.
        foreach ((GameObject warp, GameObject another) in new[] { (warp_a, warp_b), (warp_b, warp_a) })
        {
            Sound(warp, "warp");
            warp1 script = warp.AddComponent<warp1>();
            script.sp = Sprites("warp");
            script.another = another;
        }
        Make("Warp_line", 8.5f, 12.5f).AddComponent<SpriteRenderer>().gameObject.AddComponent<Warp_line>().sps = Sprites("warp_line");
        GameObject kabe = Piece("Idou_yuka_kabe", 3.5f, 6.5f, false);
        // Zero gravity scale keeps the engine's step from pulling this body down; the same holds
        // for Tora.
        kabe.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Idou_yuka_kabe idou = kabe.AddComponent<Idou_yuka_kabe>();
        idou.up_down = true;
        idou.up_max = 8f;
        idou.down_max = 5f;
        idou.exchange = 2f;
        GameObject tora = Piece("Tora", 14.5f, 4.5f, false);
        tora.AddComponent<Rigidbody2D>().gravityScale = 0f;
        tora.AddComponent<Tora>().power = 90f;
        Make("Mask", 6.5f, 4.5f).AddComponent<SpriteRenderer>().gameObject.AddComponent<Mask>();
        GameObject coll = Piece("Coll_size", 4.5f, 2.5f, false);
        // The sprite is 3 by 1 while the box keeps its default 1 by 1; the tests expect the box to
        // be 3 by 1 after the first frame.
        coll.GetComponent<SpriteRenderer>().size = new Vector2(3f, 1f);
        coll.AddComponent<Coll_size>();
    }

    // The on-screen button: a click on it calls Respawn.OnClick, as the stage's UI Button does.
    class OnScreenButton : MonoBehaviour
    {
        /// <summary>
        /// The engine calls Update once per frame, and the mouse button counts as down only in the
        /// frame Click runs, so one click calls OnClick once.
        /// </summary>
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                GetComponent<Respawn>().OnClick();
            }
        }
    }
}
