/*
 * On start, lays a 5x5 grid of sea instances spaced 64 units apart. It then replaces every tile on
 * "Gohan_map" with its own gohan instance and erases that tile, so each Gohan can be tagged,
 * collected and destroyed one by one.
 */
using UnityEngine;
using UnityEngine.Tilemaps;
//タイルマップ使うなら必ず使います
public class Map_Create : MonoBehaviour
{
    public Tilemap gohan_map;

    //この2つがタイルじゃない個別に置いたものです
    public GameObject gohan;
    public GameObject sea;

    void Start()
    {
        for (int i = 0; i < 5; i++) 
        {
            for(int j = 0; j < 5; j++)
            {
                Instantiate(sea, new Vector3(64 * j, 64 * i, 0), Quaternion.identity);
            }
        }
        gohan_map = GameObject.Find("Gohan_map").GetComponent<Tilemap>();
        // Scans cells from -100 to 999 on both axes, which is 1,210,000 lookups in one frame.
        // Tiles outside this range are left untouched.
        for (int i = -100; i < 1000; i++)
        {
            for (int j = -100; j < 1000; j++)
            {
                //TileMap座標を指定してタイルを取得
                if (gohan_map.GetTile(new Vector3Int(j, i, 0)) != null)
                {
                    // The half-unit offset centres the object in its cell when cells are one unit
                    // wide.
                    Instantiate(gohan, new Vector3(j + 0.5f, i + 0.5f, 0f), Quaternion.identity);
                    //TileMapの座標を指定してタイルを削除
                    gohan_map.SetTile(new Vector3Int(j, i, 0), null);
                }
                
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
