/*
 * Moves this tile 4 units toward negative x whenever the watched camera's x, minus
 * kompenzace_pozice, falls to or below the tile's x minus offset.
 */
using UnityEngine;

public class terrain_move : MonoBehaviour
{
    public GameObject pozice_kamery;
    public float kompenzace_pozice;
    public float offset;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 cameraPos = pozice_kamery.transform.position;
        // At most one 4-unit step happens per frame, so a large camera jump is matched over
        // several frames.
        if ((cameraPos.x - kompenzace_pozice) <= (transform.position.x - offset))
        {
            transform.position = new Vector3(transform.position.x - 4, transform.position.y, transform.position.z);
        }
    }
}
