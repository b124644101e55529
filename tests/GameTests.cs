/*
 * Drives the game scripts through the engine one frame at a time, building only the objects each
 * test needs rather than a whole scene. The constructor empties the shared static state, points
 * PlayerPrefs at a new temporary file and records requested scene indices in a list, so a
 * LoadScene shows up there and builds nothing. Run, Press and Touch are how a test acts: frames of
 * 1/60 second, a button held for one frame, and two colliders brought together for one frame then
 * parted. Assertions read positions, tags, texts and counts of "(Clone)" objects after set numbers
 * of frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Scene indices in the order LoadScene asked for them; nothing is built, but the engine still
    /// clears Engine.objects at the end of that frame.
    /// </summary>
    readonly List<int> loaded = new List<int>();
    /// <summary>
    /// (50, 0, 50) lies far outside every sphere these tests build, so an object parked there
    /// touches nothing.
    /// </summary>
    static readonly Vector3 far = new Vector3(50f, 0f, 50f);

    // Each test starts from an empty scene with its own PlayerPrefs file.
    public GameTests()
    {
        // Clearing objects drops the previous test's scene; the scripts' own static fields, such
        // as move.lives, are not touched here.
        Engine.objects.Clear();
        Input.axes.Clear();
        Input.pressed.Clear();
        // GetTempFileName creates an empty file, so PlayerPrefs reloads for the new path and
        // starts with no keys: GetInt("Highscore") gives 0.
        PlayerPrefs.path = Path.GetTempFileName();
        SceneManager.sceneLoaded = loaded.Add;
    }

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(1f / 60f);
        }
    }

    static void Press(string button)
    {
        // The button counts for just that frame, since Engine.Frame clears pressed at its end.
        Input.pressed.Add(button);
        Run(1);
    }

    // Brings other onto target for a frame, then takes it away again for a frame.
    static void Touch(GameObject other, GameObject target)
    {
        // The first frame sends OnTriggerEnter to both, the second OnTriggerExit, so the next
        // Touch is a new Enter rather than a Stay.
        other.transform.position = target.transform.position;
        Run(1);
        other.transform.position = far;
        Run(1);
    }

    /// <summary>
    /// Counts by exact name, so "pig" finds "pig(Clone)" but not "pig2(Clone)".
    /// </summary>
    static int Copies(string name) => Engine.objects.Count(o => o.name == name + "(Clone)");

    static GameObject Hero(Vector3 position)
    {
        GameObject hero = new GameObject("hero") { tag = "Player" };
        hero.transform.position = position;
        hero.AddComponent<Collider>();
        hero.AddComponent<Rigidbody>();
        hero.AddComponent<Renderer>();
        hero.AddComponent<Animator>().states = new Dictionary<int, string> { [1] = "sword", [3] = "sword2" };
        hero.AddComponent<move>().man = hero;
        return hero;
    }

    // A pig template at the origin with its coin and puff templates, as the scenes hold them.
    static GameObject Pig(GameObject player)
    {
        GameObject pig = new GameObject("pig") { tag = "pig" };
        pig.AddComponent<Collider>();
        pig.AddComponent<Rigidbody>();
        pig.AddComponent<Renderer>().material = new Material { name = "pig" };
        pig.AddComponent<Animator>();
        enemy script = pig.AddComponent<enemy>();
        script.player = player;
        script.pig = pig;
        script.hit_mat = new Material { name = "hit" };
        script.poof = new GameObject("poof");
        script.poof.AddComponent<poof>();
        script.coin = new GameObject("coin");
        script.coin.AddComponent<coin>();
        script.coin.AddComponent<Collider>();
        return pig;
    }

    [Fact]
    public void TitleLoadsTheMapLevelOnFire1()
    {
        new GameObject("title").AddComponent<title>();
        // Three frames without a button request nothing; Fire1 for one frame requests scene 1.
        Run(3);
        Assert.Empty(loaded);
        Press("Fire1");
        Assert.Equal(new[] { 1 }, loaded);
    }

    [Fact]
    public void MenuCursorStepsWrapsAndLoadsTheSecondLevel()
    {
        GameObject cursor = new GameObject("cursor");
        cursor.AddComponent<menu_move>();
        // Vertical at -1 for 20 frames, then released for 20, leaves the cursor at y 0.585; two
        // one-frame taps up, each followed by 20 frames, bring it to 0.272, where Fire1 loads
        // nothing, and one more tap reaches the spot where Fire1 loads scene 2.
        Input.axes["Vertical"] = -1f;
        Run(20);
        Input.axes["Vertical"] = 0f;
        Run(20);
        Assert.Equal(0.585f, cursor.transform.position.y, 3);
        foreach (float vertical in new[] { 1f, 1f })
        {
            Input.axes["Vertical"] = vertical;
            Run(1);
            Input.axes["Vertical"] = 0f;
            Run(20);
        }
        Assert.Equal(0.272f, cursor.transform.position.y, 3);
        Press("Fire1");
        Assert.Empty(loaded);
        Input.axes["Vertical"] = 1f;
        Run(1);
        Input.axes["Vertical"] = 0f;
        Run(20);
        Press("Fire1");
        Assert.Equal(new[] { 2 }, loaded);
    }

    [Fact]
    public void HighscoreShowsTheSavedValue()
    {
        GameObject first = new GameObject("highscore");
        first.AddComponent<TextMesh>();
        first.AddComponent<hhighscore>();
        Run(1);
        // With no saved key the text is "0"; after SetInt and Save a new highscore object shows
        // "42".
        Assert.Equal("0", first.GetComponent<TextMesh>().text);
        PlayerPrefs.SetInt("Highscore", 42);
        PlayerPrefs.Save();
        GameObject second = new GameObject("highscore");
        second.AddComponent<TextMesh>();
        second.AddComponent<hhighscore>();
        Run(1);
        Assert.Equal("42", second.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void HeroWalksOutsideTheDeadZone()
    {
        GameObject hero = Hero(new Vector3(0f, 0f, 0f));
        // A full axis for 60 frames, one second, moves the hero 0.7 along z for Horizontal and
        // -0.7 along x for Vertical; axes of 0.14 leave him where he was.
        Input.axes["Horizontal"] = 1f;
        Run(60);
        Assert.Equal(0.7f, hero.transform.position.z, 2);
        Input.axes["Horizontal"] = 0f;
        Input.axes["Vertical"] = 1f;
        Run(60);
        Assert.Equal(-0.7f, hero.transform.position.x, 2);
        Vector3 before = hero.transform.position;
        Input.axes["Horizontal"] = 0.14f;
        Input.axes["Vertical"] = -0.14f;
        Run(60);
        Assert.Equal(before, hero.transform.position);
    }

    [Fact]
    public void SwordComboFollowsUpOnlyWithinTheWindow()
    {
        Animator animator = Hero(new Vector3(0f, 0f, 0f)).GetComponent<Animator>();
        // The first press sets move to 1 and the attack shows after one frame; 61 frames later it
        // is over and a new press starts again at 1, while a press 33 frames after that one, with
        // the attack already over, sets 3.
        Press("Fire1");
        Assert.Equal(1, animator.GetInteger("move"));
        Run(1);
        Assert.True(move.attacking);
        Run(60);
        Assert.False(move.attacking);
        Press("Fire1");
        Assert.Equal(1, animator.GetInteger("move"));
        Run(32);
        Assert.False(move.attacking);
        Press("Fire1");
        Assert.Equal(3, animator.GetInteger("move"));
    }

    [Fact]
    public void ChargesCostLivesAndDeathSavesABeatenHighscore()
    {
        // Held in memory for the fresh file; nothing is saved yet.
        PlayerPrefs.SetInt("Highscore", 10);
        // One round with a score below the saved 10 and one above it.
        foreach (int points in new[] { 5, 12 })
        {
            GameObject hero = Hero(new Vector3(0f, 0f, 0f));
            lifebar bar = new GameObject("lifebar").AddComponent<lifebar>();
            bar.gameObject.AddComponent<SpriteRenderer>();
            bar.life2 = new Sprite { name = "life2" };
            GameObject pig = new GameObject("pig") { tag = "pig_attack" };
            pig.AddComponent<Collider>().transform.position = far;
            // One frame first, so Start runs on the new hero and lifebar before the touches.
            Run(1);
            Touch(pig, hero);
            Assert.Equal(2, move.lives);
            Assert.Same(bar.life2, bar.GetComponent<SpriteRenderer>().sprite);
            // The first touch cost a life and showed life2; one right after costs nothing, and
            // after 6 frames two more touches end it: scene 0 is requested and Highscore holds 10
            // for the score of 5 and 12 for 12.
            Touch(pig, hero);
            Assert.Equal(2, move.lives);
            score.Score = points;
            Run(6);
            Touch(pig, hero);
            Run(6);
            Assert.Empty(loaded);
            Touch(pig, hero);
            Assert.Equal(new[] { 0 }, loaded);
            Assert.Equal(System.Math.Max(points, 10), PlayerPrefs.GetInt("Highscore"));
            // The death's LoadScene made the engine clear Engine.objects, so the second round
            // starts from an empty scene.
            loaded.Clear();
        }
    }

    [Fact]
    public void ThreeSwordHitsBeatAPigIntoACoinAndAPuff()
    {
        GameObject hero = Hero(new Vector3(5f, 0f, 0f));
        GameObject sword = new GameObject("sword") { tag = "sword" };
        sword.AddComponent<Collider>().transform.position = far;
        GameObject template = Pig(hero);
        // The pig copy stands 3 units from the hero at (5, 0, 0); because it is copied from a
        // template, its fields point at its own parts.
        GameObject pig = GameObject.Instantiate(template, new Vector3(5f, 0f, 3f), new Quaternion());
        Run(1);
        // A touch without an attack leaves the pig's 3 lives.
        Touch(sword, pig);
        Assert.Equal(3, pig.GetComponent<enemy>().lives);
        for (int hit = 1; hit <= 3; hit++)
        {
            // Each hit is Fire1, one frame, then a touch; the 40 frames between hits let the
            // attack end.
            Press("Fire1");
            Run(1);
            Touch(sword, pig);
            if (hit == 1)
            {
                Assert.Equal(2, pig.GetComponent<enemy>().lives);
                Assert.Equal("hit", pig.GetComponent<Renderer>().material.name);
                // Only the copy's renderer takes the hit material, so the copy has a Renderer of
                // its own.
                Assert.Equal("pig", template.GetComponent<Renderer>().material.name);
            }
            if (hit < 3)
            {
                Run(40);
            }
        }
        // After the third hit the pig is gone, a coin copy lies where it stood, and a puff tagged
        // enable stays there more than 25 frames and less than 35.
        Assert.DoesNotContain(pig, Engine.objects);
        Assert.Equal(new Vector3(5f, 0f, 3f), Engine.objects.Single(o => o.name == "coin(Clone)").transform.position);
        GameObject puff = Engine.objects.Single(o => o.tag == "enable");
        Assert.Equal(new Vector3(5f, 0f, 3f), puff.transform.position);
        Run(25);
        Assert.Contains(puff, Engine.objects);
        Run(10);
        Assert.DoesNotContain(puff, Engine.objects);
    }

    [Fact]
    public void PigWaitsThenChargesToWhereItLockedOn()
    {
        GameObject player = new GameObject("player");
        player.transform.position = new Vector3(5f, 0.139f, 0f);
        GameObject pig = Pig(player);
        pig.transform.position = new Vector3(5f, 0f, 1.5f);
        Run(1);
        // The player stood at x 5 for the pig's first frame and then moves to x 3; the pig holds
        // still for 55 frames, charges tagged pig_attack by frame 66, and by frame 126 rests at
        // (5, 0, 0), the player's first spot at y 0, tagged pig again.
        player.transform.position = new Vector3(3f, 0.139f, 0f);
        Run(55);
        Assert.Equal(new Vector3(5f, 0f, 1.5f), pig.transform.position);
        Run(10);
        Assert.Equal("pig_attack", pig.tag);
        Run(60);
        Assert.Equal(new Vector3(5f, 0f, 0f), pig.transform.position);
        Assert.Equal("pig", pig.tag);
    }

    [Fact]
    public void PigsFarAwayOrAtTheFinishAreRemoved()
    {
        GameObject player = new GameObject("player");
        player.transform.position = new Vector3(20f, 0f, 0f);
        GameObject atOrigin = Pig(player);
        GameObject near = GameObject.Instantiate(atOrigin, new Vector3(12.5f, 0f, 0f), new Quaternion());
        GameObject away = GameObject.Instantiate(atOrigin, new Vector3(12f, 0f, 0f), new Quaternion());
        // With the player at x 20, the copy 7.5 away stays and the one 8 away is gone after a
        // frame, while the template 20 away stays.
        Run(1);
        Assert.Contains(atOrigin, Engine.objects);
        Assert.Contains(near, Engine.objects);
        Assert.DoesNotContain(away, Engine.objects);
        GameObject finish = new GameObject("finish") { tag = "Finish" };
        finish.AddComponent<Collider>().transform.position = far;
        // A Finish collider touching a copy removes it.
        Touch(finish, near);
        Assert.DoesNotContain(near, Engine.objects);
    }

    [Fact]
    public void CoinScoresFivePointsForTheHeroOnly()
    {
        GameObject points = new GameObject("score");
        points.AddComponent<TextMesh>();
        points.AddComponent<score>();
        GameObject hero = new GameObject("hero") { tag = "Player" };
        hero.AddComponent<Collider>().transform.position = far;
        GameObject finish = new GameObject("finish") { tag = "Finish" };
        finish.AddComponent<Collider>().transform.position = far;
        GameObject picked = new GameObject("coin");
        picked.AddComponent<coin>();
        picked.AddComponent<Collider>();
        GameObject lost = GameObject.Instantiate(picked, new Vector3(5f, 0f, 0f), new Quaternion());
        Run(1);
        // The hero touching the coin sets the score text to 5 and removes the coin; the Finish
        // touching the copy removes it with no points.
        Touch(hero, picked);
        Assert.Equal("5", points.GetComponent<TextMesh>().text);
        Assert.DoesNotContain(picked, Engine.objects);
        Touch(finish, lost);
        Assert.Equal("5", points.GetComponent<TextMesh>().text);
        Assert.DoesNotContain(lost, Engine.objects);
    }

    [Fact]
    public void EnemyGenSpawnsOnceInTheRingAndRearmsAfterLeaving()
    {
        GameObject hero = Hero(new Vector3(0f, 0f, 16f));
        GameObject generator = new GameObject("enemy_gen");
        generator.transform.position = new Vector3(0f, 0f, 10f);
        generator.AddComponent<enemy_gen>().enemy = Pig(hero);
        // The generator sits at z 10: the hero 6 away spawns nothing and 4.5 away one pig; after
        // two frames 9 away and a return, the count is 0 at 60 frames, 1 by 250 more and still 1
        // after 310 more.
        Run(5);
        Assert.Equal(0, Copies("pig"));
        hero.transform.position = new Vector3(0f, 0f, 14.5f);
        Run(5);
        Assert.Equal(1, Copies("pig"));
        hero.transform.position = new Vector3(0f, 0f, 19f);
        Run(2);
        hero.transform.position = new Vector3(0f, 0f, 14.5f);
        Run(60);
        Assert.Equal(0, Copies("pig"));
        Run(250);
        Assert.Equal(1, Copies("pig"));
        Run(310);
        Assert.Equal(1, Copies("pig"));
    }

    [Fact]
    public void SpawnersSweepAndDropScaledPigsAsTheCameraMoves()
    {
        GameObject cam = new GameObject("camera");
        cam.transform.position = new Vector3(0f, 0f, 5f);
        GameObject template = Pig(cam), other = Pig(cam);
        other.name = "pig2";
        // Copies keep this scale unless the spawners scale them.
        template.transform.localScale = other.transform.localScale = new Vector3(3f, 3f, 3f);
        enemy_distr sweeper = new GameObject("enemy_distr").AddComponent<enemy_distr>();
        sweeper.transform.parent = cam.transform;
        sweeper.transform.localPosition = new Vector3(0f, 0f, -1f);
        sweeper.enemy = template;
        enemy_distr_v sideways = new GameObject("enemy_distr_v").AddComponent<enemy_distr_v>();
        sideways.transform.parent = cam.transform;
        sideways.transform.localPosition = new Vector3(0f, 0f, 1f);
        sideways.enemy = other;
        List<float> zs = new List<float>(), xs = new List<float>();
        for (int i = 0; i < 180; i++)
        {
            // The camera slides 0.03 left per frame, 5.4 units over 180 frames, carrying both
            // children with it.
            cam.transform.position -= new Vector3(0.03f, 0f, 0f);
            Run(1);
            zs.Add(sweeper.transform.localPosition.z);
            xs.Add(sideways.transform.localPosition.x);
        }
        // The sweeper's local z stays within about 0.72 of its start at -1 and the other's local x
        // within about 0.72 of 0; copies are scaled between 0.8 and 2, not the templates' 3.
        Assert.InRange(zs.Max(), -0.3f, -0.26f);
        Assert.InRange(zs.Min(), -1.74f, -1.7f);
        Assert.InRange(xs.Max(), 0.7f, 0.74f);
        Assert.InRange(xs.Min(), -0.74f, -0.7f);
        Assert.NotEqual(0, Copies("pig"));
        Assert.NotEqual(0, Copies("pig2"));
        Assert.All(Engine.objects.Where(o => o.name.EndsWith("(Clone)")), p => Assert.InRange(p.transform.localScale.x, 0.8f, 2f));
    }

    [Fact]
    public void MapGenPlacesEachPaletteTileTurnedByItsAlpha()
    {
        string[] names = { "route", "route_sign", "tree", "tree_old", "tree_mixed", "tree_confiner", "castle", "castle_enter", "castle_side", "rock", "rock_side", "water" };
        Color[] colors = { new Color(1f, 0f, 0f), new Color(0.9f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0.9f, 0f), new Color(0f, 0.7f, 0f), new Color(0f, 0.8f, 0f), new Color(1f, 0.9f, 0f), new Color(1f, 0.8f, 0f), new Color(1f, 0.7f, 0f), new Color(1f, 0.5f, 0f), new Color(0.9f, 0.5f, 0f), new Color(0f, 1f, 1f) };
        float[] alphas = { 1f, 0.8f, 0.5f, 0.3f };
        float[] turns = { 0f, 270f, 180f, 90f };
        map_gen map = new GameObject("map").AddComponent<map_gen>();
        map.sourceTex = new Texture2D(7, 2);
        map.player = new GameObject("player");
        // Tile i takes pixel (i % 7, i / 7) of the 7 by 2 texture, in its palette color with alpha
        // 1, 0.8, 0.5 or 0.3 by i % 4.
        for (int i = 0; i < names.Length; i++)
        {
            Color color = colors[i];
            color.a = alphas[i % 4];
            map.sourceTex.SetPixel(i % 7, i / 7, color);
            typeof(map_gen).GetField(names[i]).SetValue(map, new GameObject(names[i]));
        }
        // Dark red at (5, 1) gives a second route copy and the player's spot; pixel (6, 1) is
        // never set and yields no copy, as the total of 13 shows.
        map.sourceTex.SetPixel(5, 1, new Color(0.5f, 0f, 0f));
        Run(1);
        // Starts at 1 because route has two copies and Single would throw; tile i lands at (-2 *
        // row, 0, 2 * column), so rock, i = 9 at pixel (2, 1), goes to (-2, 0, 4) turned 270° for
        // alpha 0.8.
        for (int i = 1; i < names.Length; i++)
        {
            Transform tile = Engine.objects.Single(o => o.name == names[i] + "(Clone)").transform;
            Assert.Equal(new Vector3(i / 7 * -2f, 0f, i % 7 * 2f), tile.position);
            Assert.Equal(turns[i % 4], tile.localEulerAngles.y);
        }
        Assert.Equal(2, Copies("route"));
        Assert.Equal(new Vector3(-2f, 0.139f, 10f), map.player.transform.position);
        Assert.Equal(names.Length + 1, Engine.objects.Count(o => o.name.EndsWith("(Clone)")));
    }

    [Fact]
    public void MapEnemyGenPlacesAPigOnEachPureRedPixel()
    {
        map_enemy_gen map = new GameObject("enemies").AddComponent<map_enemy_gen>();
        map.sourceTex = new Texture2D(3, 2);
        map.sourceTex.SetPixel(0, 0, new Color(1f, 0f, 0f));
        map.sourceTex.SetPixel(1, 0, new Color(0.5f, 0f, 0f));
        map.sourceTex.SetPixel(2, 1, new Color(1f, 0f, 0f, 0.5f));
        map.enemy = new GameObject("pig");
        // Only full red gives pigs: (0, 0) a pig at the origin unturned, (2, 1) at alpha 0.5 one
        // at (-2, 0, 4) turned 180°, and 0.5 red none.
        Run(1);
        Transform[] pigs = Engine.objects.Where(o => o.name == "pig(Clone)").Select(o => o.transform).ToArray();
        Assert.Equal(2, pigs.Length);
        Assert.Equal(new Vector3(0f, 0f, 0f), pigs[0].position);
        Assert.Equal(0f, pigs[0].localEulerAngles.y);
        Assert.Equal(new Vector3(-2f, 0f, 4f), pigs[1].position);
        Assert.Equal(180f, pigs[1].localEulerAngles.y);
    }

    [Fact]
    public void CamerasScrollWhileTheHeroIsInsideAndFollowHim()
    {
        GameObject cam = new GameObject("camera");
        cam.AddComponent<move_cam>();
        cam.AddComponent<Collider>().radius = 1.5f;
        GameObject hero = new GameObject("hero") { tag = "Player" };
        hero.AddComponent<Collider>();
        move_cam_free rig = new GameObject("rig").AddComponent<move_cam_free>();
        rig.player = hero;
        // The camera's 1.5 sphere overlaps the hero's 0.5 at the origin and reaches x -0.7 in 62
        // frames; once the hero is parked far away the camera stops, while the rig stands at the
        // hero's position.
        Run(62);
        Assert.Equal(-0.7f, cam.transform.position.x, 2);
        hero.transform.position = far;
        Run(1);
        float left = cam.transform.position.x;
        Run(30);
        Assert.Equal(left, cam.transform.position.x);
        Assert.Equal(far, rig.transform.position);
    }

    [Fact]
    public void TerrainStepsOncePerFrameUntilPastTheCamera()
    {
        GameObject cam = new GameObject("camera");
        terrain_move piece = new GameObject("terrain").AddComponent<terrain_move>();
        piece.transform.position = new Vector3(1f, 0f, 0f);
        piece.pozice_kamery = cam;
        piece.kompenzace_pozice = 1f;
        piece.offset = 3f;
        // With the camera at the origin the piece stays at x 1; with it at -6, one frame moves the
        // piece to -3, 4 units, and two more to -7.
        Run(1);
        Assert.Equal(1f, piece.transform.position.x);
        cam.transform.position = new Vector3(-6f, 0f, 0f);
        Run(1);
        Assert.Equal(-3f, piece.transform.position.x);
        Run(2);
        Assert.Equal(-7f, piece.transform.position.x);
    }

    [Fact]
    public void Fire2LoadsTheMenu()
    {
        new GameObject("load_scene").AddComponent<load_scene>();
        Run(1);
        Assert.Empty(loaded);
        // Fire2 for one frame requests scene 0.
        Press("Fire2");
        Assert.Equal(new[] { 0 }, loaded);
    }

    [Fact]
    public void CloneObjCopiesItsPartAtItsPose()
    {
        GameObject spot = new GameObject("cloneOBJ");
        spot.transform.position = new Vector3(1f, 2f, 3f);
        spot.transform.Rotate(0f, 90f, 0f);
        spot.AddComponent<cloneOBJ>().part = new GameObject("part");
        // The copy takes the spot's position and its 90° turn about y.
        Run(1);
        Transform copy = Engine.objects.Single(o => o.name == "part(Clone)").transform;
        Assert.Equal(new Vector3(1f, 2f, 3f), copy.position);
        Assert.Equal(90f, copy.localEulerAngles.y);
    }
}
