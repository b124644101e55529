/*
 * Moves a menu cursor among three fixed heights using the vertical axis. Fire1 loads scene 1 on
 * the first entry or scene 2 on the second. The third entry only moves the cursor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu_move : MonoBehaviour
{
    int pozice;
    float time;

    // Use this for initialization
    void Start()
    {
        pozice = 1;
        
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        // Wrapping takes effect at the start of the next frame, so pushing up from entry 1 shows
        // entry 3 and pushing down from entry 3 shows entry 1.
        if(pozice >= 4)
        {
            pozice = 1;
        }
        if(pozice <= 0)
        {
            pozice = 3;
        }

        switch (pozice)
        {
            case 1:
                transform.position = new Vector3(0.215f, 0.895f, -8.33f);
                // The 0.1 second check ignores a confirm press made right after a cursor step.
                if (Input.GetButtonDown("Fire1") && time >= 0.1f)
                {
                    SceneManager.LoadScene(1);
                }
                break;
            case 2:
                transform.position = new Vector3(0.215f, 0.585f, -8.33f);
                if (Input.GetButtonDown("Fire1") && time >= 0.1f)
                {
                    SceneManager.LoadScene(2);
                }
                break;
            case 3:
                transform.position = new Vector3(0.215f, 0.272f, -8.33f);
                break;

        }

        // Holding the stick repeats a step every 0.25 seconds. Up lowers the index because the
        // entries run from top (y 0.895) to bottom (y 0.272).
        if (Input.GetAxis("Vertical") >= 0.1f && time >= 0.25f)
        {
            time = 0f;
            pozice -= 1;
        }
        if (Input.GetAxis("Vertical") <= -0.1f && time >= 0.25f)
        {
            time = 0f;
            pozice += 1;
        }

    }
}
