/*
 * Moves a Rigidbody2D back and forth along one axis by setting its velocity every frame. exchange
 * holds both the speed and the sign. up_max and down_max are y limits when up_down is true and x
 * limits otherwise.
 */
using UnityEngine;

public class Idou_yuka_kabe : MonoBehaviour
{
    public bool up_down; //Yの動きならTrue
    public float up_max;
    public float down_max;
    public float exchange;
    Rigidbody2D rb;
    Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        //exchangeは速さ兼向き
        if (up_down)
        {
            // A flip happens only when moving toward the limit already passed. After the flip, the
            // object heads back, so it is not flipped again on the next frame while still past the
            // limit.
            if(exchange > 0f && pos.y > up_max)
            {
                exchange *= -1;
            }
            if (exchange < 0f && pos.y < down_max)
            {
                exchange *= -1;
            }
        }
        if (!up_down)
        {
            if (exchange > 0f && pos.x > up_max)
            {
                exchange *= -1;
            }
            if (exchange < 0f && pos.x < down_max)
            {
                exchange *= -1;
            }
        }
        if (up_down)
        {
            rb.velocity = new Vector3(0, exchange, 0);
        }
        if(!up_down)
        {
            rb.velocity = new Vector3(exchange, 0, 0);
        }
    }
}
