/*
 * Shows the sprite that matches the player's shared life count, checking it every frame.
 */
using UnityEngine;

public class lifebar : MonoBehaviour
{
    SpriteRenderer render;
    public Sprite life3;
    public Sprite life2;
    public Sprite life1;
    public Sprite life0;
    // Use this for initialization
    void Start()
    {
        render = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // A value outside 0 to 3 matches no case and leaves the current sprite in place.
        switch (move.lives)
        {
            case 0:
                render.sprite = life0;
                break;
            case 1:
                render.sprite = life1;
                break;
            case 2:
                render.sprite = life2;
                break;
            case 3:
                render.sprite = life3;
                break;
        }
    }
}
