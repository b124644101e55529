/*
 * Effect that waits until it is tagged enable, then grows uniformly at two units per second from
 * its start scale and is destroyed on reaching double that scale.
 */
using UnityEngine;

public class poof : MonoBehaviour
{
    public float timer = 0f;
    public float scale;
    void Start()
    {
        scale = transform.localScale.x;
        timer = scale;
}

    // Update is called once per frame
    void Update()
    {
        if (tag == "enable")
        {
            timer += Time.deltaTime * 2;
            transform.localScale = new Vector3(timer, timer, timer);
            // Growing from scale s to 2s takes s/2 seconds; for example, 0.75 seconds for scale
            // 1.5.
            if (transform.localScale.x >= scale * 2)
            {
                Destroy(gameObject);
            }
        }
    }
}
