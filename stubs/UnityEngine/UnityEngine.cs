// A plain stand-in for the Unity engine, which is a whole host and is not rebuilt: only the members
// that the game's scripts, the example host and the tests call. Nothing is drawn; the host runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // Copies the original's components; a field that points at one of the original's own
        // components, alone or in an array, points at the copy's matching one, as a prefab's instance does.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in original.components.Skip(1))
                copy.Add((Component)Activator.CreateInstance(c.GetType()));
            for (int i = 1; i < copy.components.Count; i++)
                foreach (FieldInfo f in copy.components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    f.SetValue(copy.components[i], Map(f.GetValue(original.components[i]), original, copy));
            return copy;
        }

        static object Map(object value, GameObject original, GameObject copy)
        {
            if (value is Component c && c.gameObject == original)
                return copy.components[original.components.IndexOf(c)];
            if (!(value is Component[] array))
                return value;
            Array mapped = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++)
                mapped.SetValue(Map(array[i], original, copy), i);
            return mapped;
        }

        /// <summary>
        /// Only the first T on each object is returned; Unity returns every loaded, active T,
        /// including several on one object.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.scene.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
        }
    }

    public class GameObject : Object
    {
        // the loaded scene's objects; the host reads and clears it
        public static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A method that no component has is skipped silently; Unity's default SendMessage logs an
        /// error when there is no receiver.
        /// </summary>
        public void SendMessage(string method, object value = null)
        {
            foreach (Component c in components.ToArray())
                c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    ?.Invoke(c, value == null ? null : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
        public static Vector3 operator -(Vector3 a) => a * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    // Kept as the rotated x, y and z axes rather than as four numbers.
    public struct Quaternion
    {
        Vector3 r, u, f;
        Quaternion(Vector3 r, Vector3 u, Vector3 f) { this.r = r; this.u = u; this.f = f; }
        public static Quaternion identity => new Quaternion(Vector3.right, new Vector3(0, 1, 0), Vector3.forward);

        // turns +z onto forward, keeping +y up
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward * (1 / forward.magnitude), r = new Vector3(f.z, 0, -f.x);
            r = r * (1 / r.magnitude);
            return new Quaternion(r, new Vector3(f.y * r.z - f.z * r.y, f.z * r.x - f.x * r.z, f.x * r.y - f.y * r.x), f);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) => q.r * v.x + q.u * v.y + q.f * v.z;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class Animator : Component
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public float GetFloat(string name) => (float)parameters[name];
        public bool GetBool(string name) => (bool)parameters[name];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying is never reset here; in Unity it turns false once the system stops and its
        /// particles are gone.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class Time
    {
        public static float timeScale = 1, unscaledDeltaTime;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Input
    {
        // the buttons that the host marked pressed in this frame
        public static HashSet<string> buttonsDown = new HashSet<string>();
        public static bool GetButtonDown(string name) => buttonsDown.Contains(name);
    }

    public static class Application
    {
        public static bool quitAsked;
        public static string openedURL;
        /// <summary>
        /// Only a flag is set; Unity closes the player, except in the editor, where Quit is
        /// ignored.
        /// </summary>
        public static void Quit() => quitAsked = true;
        /// <summary>
        /// The URL is only recorded; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => openedURL = url;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // the scene asked for; the host loads it after the frame
        public static string requested;
        /// <summary>
        /// The name is only recorded, and the host does the load; Unity loads the scene itself.
        /// </summary>
        public static void LoadScene(string name) => requested = name;
    }
}

namespace UnityEngine.Video
{
    public class VideoPlayer : Component { }
}
