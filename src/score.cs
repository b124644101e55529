using UnityEngine;

/// <summary>
/// Static score so coins and the player can reach it; reset when the scene starts.
/// </summary>
public class score : MonoBehaviour
{
    public static int Score;
    // Use this for initialization
    void Start()
    {
        Score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<TextMesh>().text = "" + Score;
    }
}
