/*
 * Pickup that adds five to the shared score when a Player-tagged collider enters it, and is
 * destroyed on touching a Finish-tagged collider.
 */
using UnityEngine;

public class coin : MonoBehaviour
{
    void Start()
    {
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            score.Score += 5;
            Destroy(gameObject);
        }        
        if (coll.gameObject.tag == "Finish")
        {
                        Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
