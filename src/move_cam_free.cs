/*
 * Places this object exactly on the player every frame. While the player is inside its trigger,
 * each physics step also shifts it toward negative x at 0.5 units per second.
 */
using UnityEngine;

public class move_cam_free : MonoBehaviour
{
    float speedMove;
    public GameObject player;
    public Vector3 Offset;
    // Use this for initialization
    void Start()
    {
    }

    void OnTriggerStay(Collider coll)
    {
        speedMove = 0.5f * Time.deltaTime;
        if (coll.gameObject.tag == "Player")
        {
            transform.position = new Vector3(transform.position.x - speedMove, transform.position.y, transform.position.z);

        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = player.transform.position;
    }
}
