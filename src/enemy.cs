/*
 * Enemy that idles until the player comes within 2 units, winds up for one second, then charges in
 * a straight line to where the player stood when spotted. A sword hit while move.attacking is set
 * costs a life and stuns it briefly; at zero lives it leaves a coin and a growing poof effect and
 * is destroyed. The tag switches between pig and pig_attack so the player and other enemies can
 * tell a charging enemy from a resting one. timer01 and delay time every pause between these
 * states.
 */
using UnityEngine;

public class enemy : MonoBehaviour
{
    private Animator animator;
    public GameObject player;
    public GameObject pig;
    public GameObject cam;
    public GameObject poof;
    public GameObject coin;
    public Material hit_mat;
    public Material base_mat;
    new Rigidbody rigidbody;
    public Vector3 targetpos;
    public Vector3 prevpos;
    Vector3 rozpozice;
    public float distance;
    float timer01;
    bool targeted;
    bool paralized;
    float delay;
    public Rigidbody rb;
    public int lives;
    
    // Use this for initialization
    void Start()
    {
        base_mat = pig.GetComponent<Renderer>().material;
        lives = 3;
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();

    }

    void OnTriggerEnter(Collider coll)
    {
        // Sword contact counts only during the player's swing animation. The paralized check makes
        // repeated contact during one stun cost a single life.
        if (coll.gameObject.tag == "sword" && move.attacking)
        {
            if (!paralized)
            {
                pig.GetComponent<Renderer>().material = hit_mat;
                animator.SetInteger("move", 1);
                lives -= 1;
                paralized = true;
                delay = Random.Range(0.1f, 0.2f);
                timer01 = 0;
                targeted = false;
            }


            // The tag is reset even when the enemy is already stunned, so a charge cut short by a
            // hit no longer counts as an attack.
            gameObject.tag = "pig";
            if (lives <= 0)
            {
                GameObject.Instantiate(coin, transform.position, transform.rotation);
                GameObject poof1 = GameObject.Instantiate(poof, transform.position, transform.rotation);
                // The enable tag is what lets the poof script start growing and then removing the
                // effect.
                poof1.tag = "enable";
                poof1.transform.localScale = transform.localScale;
                Destroy(gameObject);
            }
        }
        if (coll.gameObject.tag == "Finish")
        {
            Destroy(gameObject);
        }
        // Touching another enemy, charging or not, stuns this one for 0.1 to 0.3 seconds without
        // costing a life.
        if (coll.gameObject.tag == "pig" || coll.gameObject.tag == "pig_attack")
        {
            paralized = true;
            delay = Random.Range(0.1f, 0.3f);
            timer01 = 0f;
            targeted = false;
            gameObject.tag = "pig";
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Velocity is zeroed every frame so physics never carries the enemy; all motion comes from
        // setting the position directly.
        rb.velocity = new Vector3(0f, 0f, 0f);
        timer01 += Time.deltaTime;
        // Larger enemies charge faster: at scale 2 the speed is 3 units per second.
        float speedMove = 1.5f * transform.localScale.x * Time.deltaTime;
        rozpozice = targetpos - prevpos;

        // The heading uses the step from last frame's position to the target, and is left alone
        // while stunned or once the enemy sits on the target.
        if (!paralized && targetpos != prevpos)
        {
            transform.localEulerAngles = new Vector3(0f, Mathf.Atan2(rozpozice.x, rozpozice.z) * Mathf.Rad2Deg, 0f);
        }
        prevpos = transform.position;
        distance = Vector3.Distance(transform.position, player.transform.position);
        // After the stun the next rest is 1 or 2 whole seconds, because Random.Range with integer
        // arguments excludes the upper bound.
        if (paralized & timer01 >= delay)
        {
            pig.GetComponent<Renderer>().material = base_mat;
            paralized = false;
            animator.SetInteger("move", 0);
            delay = Random.Range(1, 3);
            timer01 = 0f;
        }
        // The target is fixed at the player's position at the moment of spotting, kept at the
        // enemy's own height; later player movement is not tracked.
        if (distance <= 2 & !targeted & !paralized & delay <= timer01)
        {
            targetpos = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
            targeted = true;
            animator.SetInteger("move", 4);
            timer01 = 0f;
        }
        // The one-second wait after spotting is the wind-up. Reaching the target ends the charge
        // in a stun, which then forces a fresh 1 or 2 second rest before the enemy can spot the
        // player again.
        if (targeted & !paralized & timer01 >= 1f)
        {
            gameObject.tag = "pig_attack";
            animator.SetInteger("move", 2);
            transform.position = Vector3.MoveTowards(transform.position, targetpos, speedMove);
            if (distance <= 0.8)
            {
                animator.SetInteger("move", 3);
            }
            if (transform.position == targetpos)
            {
                targeted = false;
                animator.SetInteger("move", 0);
                paralized = true;
                gameObject.tag = "pig";
            }
        }
        // Enemies 8 or more units from the player are destroyed, unless the enemy sits exactly at
        // the world origin.
        if(distance >= 8f && transform.position != new Vector3(0f,0f,0f))
        {
            Destroy(gameObject);
        }

    }
}
