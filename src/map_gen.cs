/*
 * Builds a level from sourceTex: each pixel is rounded to tenths and, if it matches one of a fixed
 * set of colours, the matching prefab is placed on a 2-unit grid. Pixel (x, y) becomes world
 * position (-2y, 0, 2x); for example, pixel (3, 2) lands at (-4, 0, 6). The alpha channel gives
 * each tile's rotation. A half-red pixel marks the start, where a plain route is laid and the
 * player is moved.
 */
using UnityEngine;

public class map_gen : MonoBehaviour
{
    public Texture2D sourceTex;
    public GameObject route;
    public GameObject route_sign;
    public GameObject tree;
    public GameObject tree_old;
    public GameObject tree_mixed;
    public GameObject tree_confiner;
    public GameObject castle;
    public GameObject castle_enter;
    public GameObject castle_side;
    public GameObject rock;
    public GameObject rock_side;
    public GameObject water;
    public GameObject player;
    public Color roundColor;
    public int rotace = 0;
    public int x, y;
    // Use this for initialization
    void Start()
    {
        int pixelCount = sourceTex.height * sourceTex.width;
        for (int i = 0; i < pixelCount; i++)
        {
            // Each channel is rounded to the nearest tenth, so 0.86 becomes 0.9, and each colour
            // test below therefore matches a whole band of source colours.
            roundColor.r = Mathf.Round(sourceTex.GetPixel(x, y).r * 10f) * 0.1f;
            roundColor.g = Mathf.Round(sourceTex.GetPixel(x, y).g * 10f) * 0.1f;
            roundColor.b = Mathf.Round(sourceTex.GetPixel(x, y).b * 10f) * 0.1f;
            // Alpha of 0.05 or more becomes 1, so only such pixels can match the opaque colours
            // tested below. Fainter pixels place nothing.
            if (Mathf.Round(sourceTex.GetPixel(x, y).a * 10f) >= 0.1f) { roundColor.a = 1; } else { roundColor.a = 0; }

            // Alpha tenths 10, 8, 5 and 3 give 0, 270, 180 and 90 degrees. Any other tenth is used
            // directly as degrees.
            rotace = (int)Mathf.Round(sourceTex.GetPixel(x, y).a * 10);
            switch (rotace)
            {
                case 10:
                    rotace = 0;
                    break;
                case 8:
                    rotace = 270;
                    break;
                case 5:
                    rotace = 180;
                    break;
                case 3:
                    rotace = 90;
                    break;
            }

            // The tests are separate ifs, but every tested colour is distinct, so a pixel places
            // at most one tile.
            if (roundColor == new Color(1, 0, 0))
            {
                GameObject route1 = GameObject.Instantiate(route, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }

            // Red at 0.9 is a route tile with a sign.
            if (roundColor == new Color(0.9f, 0, 0))
            {
                GameObject route1 = GameObject.Instantiate(route_sign, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }

            // Pure green through darker greens select tree variants: 1 tree, 0.9 old, 0.8
            // confiner, 0.7 mixed.
            if (roundColor == new Color(0, 1, 0))
            {
                GameObject route1 = GameObject.Instantiate(tree, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }

            if (roundColor == new Color(0,0.9f, 0))
            {
                GameObject route1 = GameObject.Instantiate(tree_old, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }

            if (roundColor == new Color(0, 0.7f, 0))
            {
                GameObject route1 = GameObject.Instantiate(tree_mixed, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }

            if (roundColor == new Color(0, 0.8f, 0))
            {
                GameObject route1 = GameObject.Instantiate(tree_confiner, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }
            // With red at 1, the green level selects the piece: 0.9 castle, 0.8 entrance, 0.7
            // side, and 0.5 rock.
            if (roundColor == new Color(1f, 0.9f, 0))
            {
                GameObject route1 = GameObject.Instantiate(castle, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }
            if (roundColor == new Color(1f, 0.8f, 0))
            {
                GameObject route1 = GameObject.Instantiate(castle_enter, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }
            if (roundColor == new Color(1f, 0.7f, 0))
            {
                GameObject route1 = GameObject.Instantiate(castle_side, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }
            if (roundColor == new Color(1f, 0.5f, 0))
            {
                GameObject route1 = GameObject.Instantiate(rock, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }
            // Red 0.9 with green 0.5 is the rock side piece, kept apart from the full-red rock
            // only by the red channel.
            if (roundColor == new Color(0.9f, 0.5f, 0))
            {
                GameObject route1 = GameObject.Instantiate(rock_side, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }
            // Cyan places water.
            if (roundColor == new Color(0, 1f, 1f))
            {
                GameObject route1 = GameObject.Instantiate(water, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                route1.transform.Rotate(0.0f, rotace, 0.0f);
            }

            // Writes the raw colour of one fixed pixel to the console.
            if (y == 16 && x == 10)
            {
                print(sourceTex.GetPixel(x, y));
            }

            // Half red marks the start. It places an unrotated route tile and moves the player
            // onto it at a fixed height of 0.139.
            if (roundColor == new Color(0.5f, 0, 0))
            {
                GameObject.Instantiate(route, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                player.transform.position = new Vector3(y * -2f, 0.139f, x * 2f);
            }
            
            // The scan begins at the inspector values of x and y, advances x, and wraps to the
            // next row at the texture width.
            x++;
            if (x >= sourceTex.width)
            {
                y++;
                x = 0;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
}
