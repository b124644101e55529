/*
 * Spawner that sweeps back and forth along its local x within 0.7 units of its start and drops
 * enemies of random size. A spawn needs a random wait of 0.05 to 1 second and the spawner's world
 * x falling to the threshold in move. Each spawn moves that threshold a further 0.5 to 1.5 units
 * below the current x.
 */
using UnityEngine;

public class enemy_distr_v : MonoBehaviour
{
    float max;
    float min;
    bool left;
    float scale;
    float timer01;
    public float move;
    float delay;
    public GameObject enemy;
    // Use this for initialization
    void Start()
    {
        delay = Random.Range(0.05f, 1f);
        // The sweep range is measured in local space, while the spawn threshold below uses world
        // x.
        max = transform.localPosition.x + 0.7f;
        min = transform.localPosition.x - 0.7f;
        transform.localPosition = new Vector3(Random.Range(min, max), transform.localPosition.y, transform.localPosition.z);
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
            // Because the sweep runs along local x, it can itself change the world x that is
            // checked against move.
            transform.localPosition = new Vector3(transform.localPosition.x - 0.04f,transform.localPosition.y, transform.localPosition.z);
            if (transform.localPosition.x < min)
            {
                left = false;
            }
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x + 0.04f, transform.localPosition.y, transform.localPosition.z);
            if (transform.localPosition.x > max)
            {
                left = true;
            }
        }
        if (delay <= timer01 && transform.position.x <= move)
        {
            GameObject pig1 = GameObject.Instantiate(enemy, transform.position, transform.rotation);
            scale = Random.Range(0.8f, 2f);
            // Each enemy gets a uniform random scale from 0.8 to 2.
            pig1.transform.localScale = new Vector3(scale, scale, scale);
            timer01 = 0f;
            delay = Random.Range(0.05f, 1f);
            move = transform.position.x - Random.Range(0.5f, 1.5f);
        }
    }
}
