using UnityEngine;
using UnityEngine.SceneManagement;

public class load_scene : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The second fire button returns to scene 0.
        if (Input.GetButtonDown("Fire2"))
        {


            SceneManager.LoadScene(0);
        }
    }
}
