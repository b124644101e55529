// A plain stand-in for the Unity engine, which is not rebuilt here: the frame loop, time, input,
// saved preferences and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Runs one frame as the engine would.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<GameObject> scene = objects.ToList();
            foreach (GameObject obj in scene)
            {
                foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().Where(s => !s.started))
                {
                    script.started = true;
                    script.Call("Start");
                }
            }
            foreach (GameObject obj in scene)
            {
                obj.Send("Update");
            }
            foreach (Animator animator in objects.Select(o => o.GetComponent<Animator>()).Where(a => a != null))
            {
                animator.Advance(deltaTime);
            }
            SendTriggers();
            Input.pressed.Clear();
            if (SceneManager.requested is int index)
            {
                SceneManager.requested = null;
                objects.Clear();
                touching.Clear();
                SceneManager.sceneLoaded?.Invoke(index);
            }
        }

        // Each collider is a sphere of radius times localScale.x; spheres that start to overlap get
        // OnTriggerEnter, those that still do OnTriggerStay, those that part OnTriggerExit.
        static void SendTriggers()
        {
            List<Collider> colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    float reach = a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x;
                    // Any two colliders trigger here, with every shape a sphere and no Rigidbody
                    // or isTrigger needed; Unity sends trigger messages only when one of the pair
                    // is a trigger and one has a Rigidbody.
                    if (Vector3.Distance(a.transform.position, b.transform.position) < reach)
                    {
                        now.Add((a, b));
                        string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        a.gameObject.Send(message, b);
                        b.gameObject.Send(message, a);
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)))
            {
                a.gameObject.Send("OnTriggerExit", b);
                b.gameObject.Send("OnTriggerExit", a);
            }
            touching = now;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        // The buttons pressed in this frame.
        public static readonly HashSet<string> pressed = new HashSet<string>();

        /// <summary>
        /// An axis or button with no entry gives 0 or false here, where Unity throws
        /// ArgumentException for one not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    }

    // Keeps its values in the file at path, one key=value a line.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;
        static string loadedPath;

        static Dictionary<string, int> Values()
        {
            if (loadedPath != path)
            {
                loadedPath = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => Values().TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => Values()[key] = value;
        public static void Save() => File.WriteAllLines(path, Values().Select(pair => pair.Key + "=" + pair.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Set by the host: builds the scene of that index once the old one is removed.
        public static Action<int> sceneLoaded;
        internal static int? requested;

        public static void LoadScene(int sceneBuildIndex)
        {
            requested = sceneBuildIndex;
        }
    }
}
