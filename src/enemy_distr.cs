/*
 * Spawner that sweeps back and forth along z within 0.7 units of its start and drops enemies of
 * random size. A spawn needs two things: a random wait of 0.05 to 1 second, and the spawner's
 * world x falling to the threshold in move. After each spawn the threshold is set a further 0.5 to
 * 1.5 units below the current x, so spawns are spaced along x as well as in time.
 */
using UnityEngine;

public class enemy_distr : MonoBehaviour
{
    float max;
    float min;
    float scale;
    bool left;
    float timer01;
    float delay;
    public GameObject enemy;
    public float move;
    // Use this for initialization
    void Start()
    {
        delay = Random.Range(0.05f, 1f);
        max = transform.position.z + 0.7f;
        min = transform.position.z - 0.7f;
        transform.position = new Vector3(transform.position.x, transform.position.y, Random.Range(min, max));
        // The first threshold is only 0.2 to 0.5 units below the start, so the first spawn can
        // come sooner than later ones.
        move = transform.position.x - Random.Range(0.2f, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        
        timer01 += Time.deltaTime;
        if (left)
        {
            // The sweep steps 0.04 units per frame, not per second, and flips direction once past
            // min or max.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.04f);
            if (transform.position.z < min)
            {
                left = false;
            }
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 0.04f);
            if (transform.position.z > max)
            {
                left = true;
            }
        }
        if(delay <= timer01 && transform.position.x <= move){
            GameObject pig1 = GameObject.Instantiate(enemy, transform.position, transform.rotation);
            // Each enemy gets a uniform random scale from 0.8 to 2, which the enemy script also
            // uses to scale its charge speed.
            scale = Random.Range(0.8f, 2f);
            pig1.transform.localScale = new Vector3(scale, scale, scale);
            timer01 = 0f;
            delay = Random.Range(0.05f, 1f);
            move = transform.position.x - Random.Range(0.5f, 1.5f);
        }
    }
}
