using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Title screen: the fire button starts scene 1.
/// </summary>
public class title : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            SceneManager.LoadScene(1);
        }
    }
}
