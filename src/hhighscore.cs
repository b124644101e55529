using UnityEngine;

public class hhighscore : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // Shows 0 when no highscore has been saved yet.
        GetComponent<TextMesh>().text = "" + PlayerPrefs.GetInt("Highscore");
    }

    // Update is called once per frame
    void Update()
    {
    }
}
