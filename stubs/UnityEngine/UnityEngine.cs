// A stand-in for the Unity engine: only the members the game's scripts call, doing their plain work,
// with no physics, rendering or sound. "Host part" marks what is not Unity's but the host's.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal float destroyAt = float.PositiveInfinity;

        /// <summary>
        /// Only a GameObject's mark is acted on, at the end of the first Engine.Step at or after
        /// that time; a component passed here stays in place, unlike Unity, which removes destroyed
        /// components.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) => obj.destroyAt = Time.time + t;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;

        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new();
        internal readonly List<Component> components = new();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject()
        {
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        /// <summary>
        /// Inactive objects are found as well here, unlike Unity, which returns only active ones.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => live.Find(o => o.tag == tag);
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;
        /// <summary>
        /// Only the flag changes here: behaviours on an inactive object still get Update, unlike in
        /// Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method, private too, on the behaviours; the host delivers contacts with it.
        public void SendMessage(string methodName, object value) =>
            components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Call(methodName, value));
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 eulerAngles;

        /// <summary>
        /// Angles are added and never wrapped, so a turn of -2 reads as -2, where Unity's
        /// eulerAngles would report 358.
        /// </summary>
        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class Collider2D : Component { public bool isTrigger; }

    public class BoxCollider2D : Collider2D { }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    // Host part: the constructor.
    public class Collision2D(GameObject other) { public GameObject gameObject => other; }

    public class ScriptableObject : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Component { public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot: " + clip.name); }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new();
        internal static readonly HashSet<string> pressed = new();

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        // Host part: the keys as the player holds and presses them.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressButton(string buttonName) => pressed.Add(buttonName);
    }

    // Host part: one frame; an empty scene at time 0.
    public static class Engine
    {
        public static void Step(float deltaTime)
        {
            Time.time += deltaTime;
            Time.deltaTime = Time.unscaledDeltaTime = deltaTime;
            var all = GameObject.live.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            var fresh = all.FindAll(b => !b.awoken);
            // Awake runs here, on the first step after the component was added, unlike Unity,
            // which calls it inside AddComponent for an active object.
            fresh.ForEach(b => { b.awoken = true; b.Call("Awake"); });
            fresh.ForEach(b => b.Call("Start"));
            all.ForEach(b => b.Call("Update"));
            Input.pressed.Clear();
            GameObject.live.RemoveAll(o => o.destroyAt <= Time.time);
        }

        public static void Reset()
        {
            GameObject.live.Clear();
            Input.axes.Clear();
            Input.pressed.Clear();
            Time.time = 0f;
        }
    }

    public record struct Vector2(float x, float y)
    {
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public record struct Vector3(float x, float y, float z = 0f)
    {
        public static Vector3 zero => new Vector3(0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);
        public void RemoveAllListeners() => listeners.Clear();
        // Persistent listeners come from the Inspector: none here.
        public int GetPersistentEventCount() => 0;
        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.UI { public class Graphic : MonoBehaviour { } }

namespace TMPro { public class TextMeshProUGUI : UnityEngine.UI.Graphic { public string text; } }
