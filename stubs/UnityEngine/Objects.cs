// A plain stand-in for the Unity engine, which is not rebuilt here: objects, components and assets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Takes the object out of the scene; it gets no more messages.
        public static void Destroy(Object obj)
        {
            Engine.objects.Remove(obj as GameObject);
        }

        // Copies the object into the scene with its components and their public fields; fields
        // that point at the original or its components point at the copy's.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.localScale = original.transform.localScale;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                Component fresh = (Component)Activator.CreateInstance(component.GetType());
                fresh.gameObject = copy;
                copy.components.Add(fresh);
            }
            for (int i = 0; i < original.components.Count; i++)
            {
                foreach (FieldInfo field in original.components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(original.components[i]);
                    if (value == original)
                    {
                        value = copy;
                    }
                    else if (value is Component own && own.gameObject == original)
                    {
                        value = copy.components[original.components.IndexOf(own)];
                    }
                    field.SetValue(copy.components[i], value);
                }
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        // Joins the running scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the scripts' method of that name, where they have one.
        internal void Send(string message, params object[] args)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(message, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Calls this script's method of that name, if it has one, while its object is in the scene.
        internal void Call(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method != null && Engine.objects.Contains(gameObject))
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    // A child's position follows its parent's; rotation is not inherited.
    public class Transform : Component
    {
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // Keeps the world position when the parent changes.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform = value;
                position = world;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 localEulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation.eulerAngles = value;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
        }
    }

    // A trigger sphere of radius times localScale.x around its object.
    public class Collider : Component
    {
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
        readonly Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Row 0 is the image's bottom row.
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
    }

    public struct AnimatorStateInfo
    {
        internal string tag;

        public bool IsTag(string tag) => this.tag == tag;
    }

    // states stands in for the controller asset: the value of an int parameter that starts a
    // state from idle, and that state's tag. A state plays for length seconds, then idle returns.
    public class Animator : Component
    {
        public Dictionary<int, string> states = new Dictionary<int, string>();
        public float length = 0.5f;
        readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
        string state;
        float played;

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
            if (state == null && states.TryGetValue(value, out state))
            {
                played = 0f;
            }
        }

        public int GetInteger(string name) => parameters.TryGetValue(name, out int value) ? value : 0;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { tag = state };

        internal void Advance(float deltaTime)
        {
            played += deltaTime;
            if (played >= length)
            {
                state = null;
            }
        }
    }
}
