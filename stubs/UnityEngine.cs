// Stand-in for the Unity engine, not Unity: what src/ calls, and Engine.Frame to play a frame.
// The collider ignores the scale, and a contact is told on every frame that it lasts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum KeyCode { Space, Q, D }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : new Vector3();
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public static class Mathf
    {
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        // The square root spreads the points evenly.
        public static Vector2 insideUnitCircle => Point(MathF.Sqrt(Next()), Next() * 2 * MathF.PI);
        static float Next() => System.Random.Shared.NextSingle();
        static Vector2 Point(float r, float angle) => new Vector2(MathF.Cos(angle), MathF.Sin(angle)) * r;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new(), before = new();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public class GameObject
    {
        public string tag = "Untagged";
        internal List<Component> components = new();

        // As in Unity, a new object has a Transform, in the active scene.
        public GameObject()
        {
            AddComponent<Transform>();
            SceneManager.GetActiveScene().objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Unity's Destroy waits until after the current Update loop; this stub removes the object
        /// at once, so later invokes and Updates in the same frame already skip it.
        /// </summary>
        public static void Destroy(GameObject obj) => SceneManager.GetActiveScene().objects.Remove(obj);

        /// <summary>
        /// The rotation argument is ignored here, while Unity gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject { tag = original.tag };
            copy.components = original.components.Select(c => c.Copy()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform.position = position;
            return copy;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes[(this, methodName)] = (Engine.time + time, repeatRate);
        public void CancelInvoke(string methodName) => Engine.invokes.Remove((this, methodName));

        // Calls a method by name, private or not, as the engine does.
        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public static class Engine
    {
        internal static Dictionary<(MonoBehaviour, string), (double due, float repeatRate)> invokes = new();
        internal static double time;
        static readonly HashSet<MonoBehaviour> started = new();

        // In Unity's order: Start, the invokes that are due, Update, then collisions.
        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            Input.before = Input.held;
            Input.held = new(keys);
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<GameObject> objects = SceneManager.GetActiveScene().objects;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            scripts.Where(started.Add).ToList().ForEach(s => s.Call("Start"));
            foreach (var ((script, methodName), (due, repeatRate)) in invokes.ToList())
            {
                if (due <= time && objects.Contains(script.gameObject))
                {
                    invokes[(script, methodName)] = (due + repeatRate, repeatRate);
                    script.Call(methodName);
                }
            }
            scripts.Where(s => objects.Contains(s.gameObject)).ToList().ForEach(s => s.Call("Update"));
            CircleCollider2D[] colliders = objects.SelectMany(o => o.components.OfType<CircleCollider2D>()).ToArray();
            foreach (CircleCollider2D a in colliders)
            {
                // Unity reports collisions only when a Rigidbody2D takes part; this stub checks
                // for none, so any two overlapping circles touch.
                foreach (CircleCollider2D b in colliders.Where(b => a != b && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius))
                {
                    a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Call("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject }));
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name = "start";
        public List<GameObject> objects = new();
    }

    public static class SceneManager
    {
        static readonly Scene active = new();

        // Set by the host, to build the named scene.
        public static Action<string> buildScene;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// The old objects are dropped and the new scene is built within this call, while Unity's
        /// LoadScene completes only in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
            active.objects.Clear();
            buildScene?.Invoke(sceneName);
        }
    }
}
