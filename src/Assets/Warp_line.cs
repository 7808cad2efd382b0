using UnityEngine;

public class Warp_line : MonoBehaviour
{
    public Sprite[] sps;
    SpriteRenderer spr;
    int anime;
    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Alternates between two sprites every frame; sps needs at least two entries.
        anime = (anime + 1) % 2;
        spr.sprite = sps[anime];
    }
}
