/*
 * Walks every pixel of sourceTex row by row and places an enemy wherever the colour rounds to
 * opaque pure red. The enemy is turned by an angle read from the pixel's alpha. Pixel (x, y) maps
 * to world position (-2y, 0, 2x), so each pixel is a 2-unit grid cell.
 */
using UnityEngine;

public class map_enemy_gen : MonoBehaviour
{
    public Texture2D sourceTex;
    public GameObject enemy;
    public Color roundColor;
    public int rotace = 0;
    public int x, y;
    // Use this for initialization
    void Start()
    {
        int pixelCount = sourceTex.height * sourceTex.width;
        for (int i = 0; i < pixelCount; i++)
        {
            // Each channel is rounded to the nearest tenth so that near colours still match; for
            // example, 0.96 becomes 1.
            roundColor.r = Mathf.Round(sourceTex.GetPixel(x, y).r * 10f) * 0.1f;
            roundColor.g = Mathf.Round(sourceTex.GetPixel(x, y).g * 10f) * 0.1f;
            roundColor.b = Mathf.Round(sourceTex.GetPixel(x, y).b * 10f) * 0.1f;
            // Alpha below 0.05 rounds to 0 and gives alpha 0, so such pixels never match the
            // opaque red.
            if (Mathf.Round(sourceTex.GetPixel(x, y).a * 10f) >= 0.1f) { roundColor.a = 1; } else { roundColor.a = 0; }

            // Alpha tenths 10, 8, 5 and 3 give 0, 270, 180 and 90 degrees. Any other tenth is used
            // directly as degrees, so alpha 0.6 turns the enemy by 6.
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

            if (roundColor == new Color(1, 0, 0))
            {
                GameObject pig1 = GameObject.Instantiate(enemy, new Vector3(y * -2f, 0f, x * 2f), transform.rotation);
                pig1.transform.Rotate(0.0f, rotace, 0.0f);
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
