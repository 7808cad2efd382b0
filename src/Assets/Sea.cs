using UnityEngine;

public class Sea : MonoBehaviour
{
    float time;
    Vector3 start_pos;
    Vector3 pos;
    // Start is called before the first frame update
    void Start()
    {
        start_pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        pos = transform.position;
        // Drifts diagonally 1 unit per second and snaps back to start_pos every second, giving a
        // looping scroll.
        pos.x += Time.deltaTime;
        pos.y += Time.deltaTime;
        time += Time.deltaTime;
        if(time > 1f)
        {
            time = 0f;
            pos = start_pos;
        }
        transform.position = pos;
    }
}
