/*
 * Player controller: slides the character on the ground plane from the input axes, plays a
 * two-step sword combo, and takes hits from charging enemies. It publishes its position, life
 * count and sword state through static fields that the enemy, enemy_gen and lifebar scripts read.
 * Losing the last life stores the score as the high score when it is at least the saved value,
 * then reloads scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class move : MonoBehaviour
{
    private Animator animator;
    public Vector3 prevpos;
    public GameObject man;
    public Material hit_mat;
    public Material base_mat;
    float time;
    float time2;
    float time3;
    int count;
    public Rigidbody rb;
    /// <summary>
    /// Static so the life bar can read it; Start resets it to 3.
    /// </summary>
    public static int lives;
    float speedMove;
    float timer01;
    bool paralized;
    public static Vector3 playerPos;
    /// <summary>
    /// True while the animator state is tagged sword or sword2; enemies count sword contact only
    /// then.
    /// </summary>
    public static bool attacking;
    // Use this for initialization
    void Start()
    {
        base_mat = man.GetComponent<Renderer>().material;
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        prevpos = transform.position;
        lives = 3;

    }
    void OnTriggerEnter(Collider coll)
    {
        // A hit during the 0.1 second stun costs no life but still runs the death check.
        if (coll.gameObject.tag == "pig_attack")
        {
            if (!paralized)
            {
                man.GetComponent<Renderer>().material = hit_mat;
                lives -= 1;
                paralized = true;
                timer01 = 0f;
            }

            if (lives <= 0)
            {
                // Using <= means an equal score also rewrites the stored value. GetInt returns 0
                // when no Highscore key exists yet.
                if (PlayerPrefs.GetInt("Highscore") <= score.Score)
                {
                    PlayerPrefs.SetInt("Highscore", score.Score);
                    PlayerPrefs.Save();
                }
                SceneManager.LoadScene(0);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Set at the start of Update, so it holds the position from before this frame's movement.
        playerPos = transform.position;

        timer01 += Time.deltaTime;
        // The stun lasts 0.1 seconds. After that the base material is reassigned every frame.
        if(timer01 >= 0.1f)
        {
            paralized = false;
            man.GetComponent<Renderer>().material = base_mat;
        }

        // Velocity is zeroed so physics never carries the player; movement comes only from the
        // position changes below.
        rb.velocity = new Vector3(0f, 0f, 0f);
        time += Time.deltaTime;
        time2 += Time.deltaTime;
        time3 += Time.deltaTime;

        // Facing is updated at most every 0.05 seconds, and only if the player moved last frame.
        // The angle is atan2 of horizontal over vertical input, so full right gives 90 degrees
        // about the model's z axis.
        if (Vector3.Distance(prevpos, playerPos) >= 0.002f & time > 0.05f)
        {
            time = 0f;
            transform.localEulerAngles = new Vector3(-90f, 0f, Mathf.Atan2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) * Mathf.Rad2Deg);
        }

        // prevpos still holds last frame's position from before movement, so the idle state is set
        // only when nothing moved last frame. Any input below sets the walk state again.
        if (prevpos == transform.position)
        {
            animator.SetInteger("move", 0);
        }
        prevpos = transform.position;

        // Horizontal input moves along world z and vertical input along negative x, at up to 0.7
        // units per second each. Inputs under 0.15 in magnitude are ignored, and full diagonal
        // input moves about 0.99 units per second.
        speedMove = 0.7f * Time.deltaTime;
        if (Input.GetAxis("Horizontal") >= 0.15f)
        {
            animator.SetInteger("move", 2);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Input.GetAxis("Horizontal") * speedMove);

        }
        if (Input.GetAxis("Horizontal") <= -0.15f)
        {
            animator.SetInteger("move", 2);
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + Input.GetAxis("Horizontal") * speedMove);
        }
        if (Input.GetAxis("Vertical") >= 0.15f)
        {
            animator.SetInteger("move", 2);
            transform.position = new Vector3(transform.position.x + Input.GetAxis("Vertical") * -speedMove, transform.position.y, transform.position.z);
        }
        if (Input.GetAxis("Vertical") <= -0.15f)
        {
            animator.SetInteger("move", 2);
            transform.position = new Vector3(transform.position.x + Input.GetAxis("Vertical") * -speedMove, transform.position.y, transform.position.z);
        }
        // count tracks the combo. It is 1 while the first swing plays, and returns to 0 once the
        // second swing starts or 0.3 seconds after the first swing ends.
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("sword"))
        {
            count = 1;
            time2 = 0;
        }
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("sword2") || time2 >= 0.3f)
        {
            count = 0;
        }
        if (animator.GetCurrentAnimatorStateInfo(0).IsTag("sword") || animator.GetCurrentAnimatorStateInfo(0).IsTag("sword2"))
        {
            attacking = true;
        }
        else
        {
            attacking = false;
        }
        // A press is accepted only between swings. With count 1 it requests the second swing (move
        // 3); otherwise it requests the first (move 1).
        if (Input.GetButtonDown("Fire1") && !attacking)
        {
            if (count == 0)
            {
                animator.SetInteger("move", 1);
            }
            else if (count == 1)
            {
                animator.SetInteger("move", 3);
            }
        }
    }
}
