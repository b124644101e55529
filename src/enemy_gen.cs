/*
 * Spawns one random-size enemy when the player is between 4 and 5 units away. It then stays quiet
 * until the player has gone 8 or more units away, and after that also waits at least 5 seconds
 * from the last spawn.
 */
using UnityEngine;

public class enemy_gen : MonoBehaviour
{
    public GameObject enemy;
    float scale;
    float time;
    float delay;
    float distance;
    bool generated;
    // Use this for initialization
    void Start()
    {
        delay = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        distance = Vector3.Distance(transform.position, move.playerPos);
        // The first spawn needs no wait, because delay starts at 0.
        if (distance <= 5f && distance >= 4f && delay <= time && !generated)
        {
            GameObject pig1 = GameObject.Instantiate(enemy, transform.position, transform.rotation);
            scale = Random.Range(0.8f, 2f);
            pig1.transform.localScale = new Vector3(scale,scale,scale);
            time = 0;
            generated = true;
            delay = 5f;
        }
        // Moving 8 units away rearms the spawner. time is not reset here, so the 5 second wait
        // still counts from the last spawn.
        if(distance >= 8f)
        {
            generated = false;
            delay = 5f;
        }
    }
}
