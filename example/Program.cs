// The host's part that Unity's scenes would play: builds each scene's objects with the scripts from
// src/, sets their public fields as the inspector would, runs frames from typed input and prints what
// the screen would show. Art is blank placeholders that have only names.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageSharp;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// All state is static: Build runs both from Main and from the sceneLoaded callback that
/// Engine.Frame invokes, and the loop and Screen read what it set.
/// </summary>
static class Program
{
    /// <summary>
    /// Index of the scene Build last made; Screen prints it and shows the pig, coin and puff counts
    /// only when it is not 0.
    /// </summary>
    static int scene;
    /// <summary>
    /// The current level's sword, set by Level and cleared by Build, so in the menu it stays null
    /// and the loop leaves it alone.
    /// </summary>
    static GameObject sword;

    static void Main(string[] args)
    {
        // A LoadScene call from a script is only recorded; at the end of Engine.Frame the old
        // objects are cleared and this callback builds the requested scene, so a scene change
        // shows in the same line's output.
        SceneManager.sceneLoaded = Build;
        // The first argument picks the starting scene, 0 without one; a non-number throws
        // FormatException before any frame runs.
        Build(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        // Each input line is one step, and the loop ends when standard input closes and ReadLine
        // gives null.
        while ((line = Console.ReadLine()) != null)
        {
            // Axes are reset per line, so a direction holds only for that line's frames: "left 30"
            // holds Horizontal at -1 for 30 frames, and a following line "5" runs 5 frames with
            // both axes at 0.
            Input.axes["Horizontal"] = 0f;
            Input.axes["Vertical"] = 0f;
            int frames = 1;
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                switch (word)
                {
                    case "left": Input.axes["Horizontal"] = -1f; break;
                    case "right": Input.axes["Horizontal"] = 1f; break;
                    case "up": Input.axes["Vertical"] = 1f; break;
                    case "down": Input.axes["Vertical"] = -1f; break;
                    case "fire1": Input.pressed.Add("Fire1"); break;
                    case "fire2": Input.pressed.Add("Fire2"); break;
                    // Any other word is read as the frame count, the last one winning, so "up 10
                    // 20" runs 20 frames; a word that is neither throws FormatException and ends
                    // the program, while an empty line runs one frame.
                    default: frames = int.Parse(word); break;
                }
            }
            // The buttons count in the step's first frame only.
            for (int i = 0; i < frames; i++)
            {
                // Each frame advances 1/60 of a second, so 60 frames stand for one second of game
                // time.
                Engine.Frame(1f / 60f);
                // The swing animation brings the sword within reach only while the hero attacks.
                if (sword != null)
                {
                    // At (0, 0, 0) the sword's 0.8-radius sphere sits on the hero; at y -10 it is
                    // far beyond the radii set here, the largest being the camera's 1.5.
                    sword.transform.localPosition = move.attacking ? new Vector3(0f, 0f, 0f) : new Vector3(0f, -10f, 0f);
                }
            }
            // One line of output per input line, printed after all of that line's frames.
            Console.WriteLine(Screen());
        }
    }

    static string Screen()
    {
        // Parts appear in Engine.objects order, which is creation order, so in a level the player
        // comes before the score and lifebar.
        string shown = "scene " + scene;
        foreach (GameObject obj in Engine.objects)
        {
            if (obj.GetComponent<move>() != null)
                shown += " | player " + obj.transform.position + " lives " + move.lives;
            if (obj.GetComponent<menu_move>() != null)
                shown += " | cursor " + obj.transform.position;
            if (obj.GetComponent<move_cam>() != null)
                shown += " | camera " + obj.transform.position;
            if (obj.GetComponent<TextMesh>() != null)
                shown += " | " + obj.name + " " + obj.GetComponent<TextMesh>().text;
            if (obj.GetComponent<lifebar>() != null)
                shown += " | lifebar " + obj.GetComponent<SpriteRenderer>().sprite?.name;
        }
        if (scene != 0)
            shown += " | pigs " + Copies<enemy>() + " coins " + Copies<coin>() + " puffs " + Copies<poof>();
        return shown;
    }

    // Counts the copies, not the templates that stay at the origin.
    static int Copies<T>() => Engine.objects.Count(o => o.GetComponent<T>() != null && o.name.EndsWith("(Clone)"));

    /// <summary>
    /// Builds scene 0 as the menu, 1 as the map level and any other index as the scrolling level,
    /// so 2 and 7 give the same layout; every object joins Engine.objects as it is created.
    /// </summary>
    static void Build(int index)
    {
        scene = index;
        sword = null;
        if (index == 0)
        {
            new GameObject("cursor").AddComponent<menu_move>();
            GameObject highscore = new GameObject("highscore");
            highscore.AddComponent<TextMesh>();
            highscore.AddComponent<hhighscore>();
            return;
        }
        // Scene 1 starts the hero at the origin; the other level starts him at x -6, the camera's
        // x, at height 0.139.
        GameObject player = Level(index == 1 ? new Vector3(0f, 0f, 0f) : new Vector3(-6f, 0.139f, 0f), out GameObject pig);
        if (index == 1)
        {
            map_gen map = new GameObject("map").AddComponent<map_gen>();
            map.sourceTex = Load("map.png");
            map.player = player;
            // Every public GameObject field of map_gen other than player gets an empty object
            // named after the field, so a field added to map_gen is filled without a change here;
            // these blanks stay at the origin as templates.
            foreach (FieldInfo field in typeof(map_gen).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "player"))
            {
                field.SetValue(map, new GameObject(field.Name));
            }
            map_enemy_gen enemies = new GameObject("enemies").AddComponent<map_enemy_gen>();
            enemies.sourceTex = Load("enemies.png");
            enemies.enemy = pig;
            GameObject generator = new GameObject("enemy_gen");
            generator.transform.position = new Vector3(-12f, 0f, 4f);
            generator.AddComponent<enemy_gen>().enemy = pig;
            GameObject follower = new GameObject("camera");
            follower.AddComponent<move_cam_free>().player = player;
            // Set on the template before any copy exists; Instantiate copies the field's value,
            // and since the camera is not the pig itself every copy points at this same camera.
            pig.GetComponent<enemy>().cam = follower;
            return;
        }
        GameObject cam = new GameObject("camera");
        cam.transform.position = new Vector3(-6f, 0f, 0f);
        cam.AddComponent<move_cam>().player = player;
        cam.AddComponent<Collider>().radius = 1.5f;
        pig.GetComponent<enemy>().cam = cam;
        // The three pieces step on together, 4 units each time the camera has passed another 4.
        for (int i = 0; i < 3; i++)
        {
            terrain_move terrain = new GameObject("terrain").AddComponent<terrain_move>();
            // The pieces start at x -2, -6 and -10; each keeps its own x as offset, and all get
            // kompenzace_pozice -10, the camera's -6 minus 4.
            terrain.transform.position = new Vector3(-2f - 4f * i, 0f, 0f);
            terrain.pozice_kamery = cam;
            terrain.offset = terrain.transform.position.x;
            terrain.kompenzace_pozice = cam.transform.position.x - 4f;
        }
        GameObject distr = new GameObject("enemy_distr");
        // Parented before localPosition is set, so the offset is taken from the camera: (-3, 0,
        // -1) becomes world (-9, 0, -1) and then moves with it.
        distr.transform.parent = cam.transform;
        distr.transform.localPosition = new Vector3(-3f, 0f, -1f);
        distr.AddComponent<enemy_distr>().enemy = pig;
        GameObject distrV = new GameObject("enemy_distr_v");
        distrV.transform.parent = cam.transform;
        distrV.transform.localPosition = new Vector3(-3f, 0f, 1f);
        distrV.AddComponent<enemy_distr_v>().enemy = pig;
        // Rides 3 units ahead of the camera, at world (-3, 0, 0) to start, as a radius-1 sphere
        // tagged Finish.
        GameObject finish = new GameObject("finish") { tag = "Finish" };
        finish.transform.parent = cam.transform;
        finish.transform.localPosition = new Vector3(3f, 0f, 0f);
        finish.AddComponent<Collider>().radius = 1f;
        GameObject clone = new GameObject("cloneOBJ");
        clone.transform.position = new Vector3(-8f, 0f, 3f);
        clone.AddComponent<cloneOBJ>().part = new GameObject("rock");
    }

    // What scenes 1 and 2 share: the hero with his sword, the templates at the origin, score,
    // lifebar and the way back to the menu.
    static GameObject Level(Vector3 start, out GameObject pig)
    {
        // Tagged "Player"; the tests build their hero the same way, less the hit material and the
        // sword.
        GameObject player = new GameObject("player") { tag = "Player" };
        player.transform.position = start;
        player.AddComponent<Collider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Renderer>().material = new Material { name = "hero" };
        // Setting the "move" integer to 1 plays the state tagged sword and 3 the one tagged
        // sword2; other values start nothing.
        player.AddComponent<Animator>().states = new() { [1] = "sword", [3] = "sword2" };
        move hero = player.AddComponent<move>();
        hero.man = player;
        hero.hit_mat = new Material { name = "hero_hit" };
        // A child of the player, so it follows him; localPosition y -10 parks it until the main
        // loop moves it.
        sword = new GameObject("sword") { tag = "sword" };
        sword.transform.parent = player.transform;
        sword.transform.localPosition = new Vector3(0f, -10f, 0f);
        sword.AddComponent<Collider>().radius = 0.8f;

        // The template stays at the origin with its Collider, so it takes part in triggers like
        // any copy; Screen leaves it out of the counts by its name.
        pig = new GameObject("pig") { tag = "pig" };
        pig.AddComponent<Collider>();
        pig.AddComponent<Rigidbody>();
        pig.AddComponent<Renderer>().material = new Material { name = "pig" };
        pig.AddComponent<Animator>();
        enemy pigScript = pig.AddComponent<enemy>();
        pigScript.player = player;
        pigScript.pig = pig;
        // poof and coin are templates too, named without "(Clone)".
        pigScript.poof = new GameObject("poof");
        pigScript.poof.AddComponent<poof>();
        pigScript.coin = new GameObject("coin");
        pigScript.coin.AddComponent<coin>();
        pigScript.coin.AddComponent<Collider>();
        pigScript.hit_mat = new Material { name = "pig_hit" };

        GameObject points = new GameObject("score");
        points.AddComponent<TextMesh>();
        points.AddComponent<score>();
        lifebar bar = new GameObject("lifebar").AddComponent<lifebar>();
        bar.gameObject.AddComponent<SpriteRenderer>();
        // The sprites are blank and named life3 to life0; Screen prints the current one's name.
        bar.life3 = new Sprite { name = "life3" };
        bar.life2 = new Sprite { name = "life2" };
        bar.life1 = new Sprite { name = "life1" };
        bar.life0 = new Sprite { name = "life0" };
        new GameObject("load_scene").AddComponent<load_scene>();
        return player;
    }

    // A texture's row 0 is the image's bottom row, as in Unity.
    static Texture2D Load(string file)
    {
        // Reads the file next to the executable and asks for four bytes per pixel, red, green,
        // blue and alpha, whatever the file holds.
        ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, file)), ColorComponents.RedGreenBlueAlpha);
        Texture2D texture = new Texture2D(image.Width, image.Height) { name = file };
        for (int y = 0; y < image.Height; y++)
        {
            for (int x = 0; x < image.Width; x++)
            {
                // The image's rows run top to bottom, so texture row y reads image row Height - 1
                // - y: in a 4-pixel-high image, row 0 takes the last row, at byte (3 * Width + x)
                // * 4.
                int i = ((image.Height - 1 - y) * image.Width + x) * 4;
                // Each byte 0 to 255 maps to 0 to 1, so 255 gives 1 and 128 about 0.502.
                texture.SetPixel(x, y, new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f));
            }
        }
        return texture;
    }
}
