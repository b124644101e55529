/*
 * Slides this object toward negative x at 0.7 units per second while a Player-tagged collider
 * stays inside its trigger, and stops when that collider leaves.
 */
using UnityEngine;

public class move_cam : MonoBehaviour
{
    float speedMove;
    public GameObject player;
    public bool move;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// OnTriggerStay runs on every physics step of the overlap, so move stays true as long as the
    /// player remains inside.
    /// </summary>
    void OnTriggerStay(Collider coll)
    {
        
        if (coll.gameObject.tag == "Player")
        {
            move = true;
            
        }
    }
    void OnTriggerExit(Collider coll)
    {

        if (coll.gameObject.tag == "Player")
        {
            move = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        speedMove = 0.7f * Time.deltaTime;
        if (move)
        {
            transform.position = new Vector3(transform.position.x - speedMove, transform.position.y, transform.position.z);
        }
    }
}
