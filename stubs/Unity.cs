// Stand-in for the Unity engine (with Cinemachine, TextMeshPro and URP's Light2D), which cannot run
// here: no rendering, physics or audio output, only the members the game's scripts call, and Host,
// which plays the engine's part of running them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The object leaves the scene at once, whereas Unity's Destroy waits until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(GameObject obj) => Host.objects.Remove(obj);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            foreach (var c in original.components) clone.components.Add(c.Clone(clone));
            return clone;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        /// <summary>
        /// Changes the flag only; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        /// <summary>
        /// An undefined tag just gives null here, whereas Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Transform : Component { public Vector3 position; }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Host.Start(this, routine);
        public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Host.Call(this, methodName, value));
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
    }

    public record WaitForSeconds(float seconds);

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 up => new(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
        }
    }

    public struct Quaternion { public static Quaternion identity => new(); }
    public record struct Color(float r, float g, float b, float a);
    public record struct Rect(float x, float y, float width, float height);

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed 0.02 s every frame, whereas Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => (float)Host.time;
    }

    public enum KeyCode { E }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new();
        internal static readonly HashSet<KeyCode> keys = new();
        /// <summary>
        /// An axis that was never held reads 0 here, whereas Unity throws for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class Header : Attribute { public Header(string header) { } }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new() { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true after the clip ends, unlike Unity, where it turns false.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class Renderer : Component { public Material material; }
    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = new(1, 1, 1, 1);
        public Sprite sprite;
        public bool flipX;
    }

    public class Animator : Component
    {
        string state;
        double start;

        public void Play(string stateName) => (state, start) = (stateName, Host.time);
        // Every state lasts one second, so normalizedTime is the seconds since Play.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new(state, (float)(Host.time - start));
    }

    public record struct AnimatorStateInfo(string state, float normalizedTime)
    {
        public bool IsName(string name) => name == state;
    }

    public class Rigidbody2D : Component { public bool isKinematic; }
    public class Collider2D : Component { public bool isTrigger; }
    public class BoxCollider2D : Collider2D { public Vector2 size = new(1, 1); }

    // Plays on awake, as a new particle system does.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class TextAsset : Object { public string text; }

    public static class Resources
    {
        // Resources are the JSON files copied beside the program in Resources/.
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            // Only text assets load here; any other T, or a missing file, gives null.
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } as T : null;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>
    /// Not Unity API: the engine's loop over the scene, its input and its inspector.
    /// </summary>
    public static class Host
    {
        public static readonly List<GameObject> objects = new();
        internal static double time;
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new();

        /// <summary>Empties the scene, its pending calls, the time and the input.</summary>
        public static void Clear()
        {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            contacts.Clear();
            Input.axes.Clear();
            Input.keys.Clear();
            time = 0;
        }

        public static void HoldAxis(string axisName, float value) => Input.axes[axisName] = value;
        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        /// <summary>Sets fields by name, private ones included, as the inspector does: name, value, name, value…</summary>
        public static void SetFields(object target, params object[] fields)
        {
            for (int i = 0; i < fields.Length; i += 2)
                target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            var behaviours = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // Awake runs on the next Frame after the object is created, whereas Unity runs it when
            // the object is created.
            foreach (var b in behaviours.Where(b => !b.awoken).ToList()) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in behaviours.Where(b => !b.started).ToList()) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours.Where(Alive).ToList()) Call(b, "Update");
            // Trigger messages come after Update here, whereas Unity's physics step sends them
            // before Update.
            Triggers();
            foreach (var call in invokes.Where(c => c.due <= time + 1e-6).ToList())
            {
                invokes.Remove(call);
                if (Alive(call.owner)) Call(call.owner, call.method);
            }
            foreach (var r in routines.Where(r => r.due <= time + 1e-6).ToList())
            {
                routines.Remove(r);
                if (Alive(r.owner)) Start(r.owner, r.routine);
            }
            Input.keys.Clear();
        }

        static bool Alive(Component c) => objects.Contains(c.gameObject);

        // Runs a coroutine up to its next yield and keeps it until that wait is over.
        internal static void Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        // A trigger box and another box that begin or stop overlapping each get the message.
        static void Triggers()
        {
            var boxes = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider2D>()).ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var (pa, pb) = (a.transform.position, b.transform.position);
                    // No Rigidbody2D is needed here; Unity sends trigger messages only when at
                    // least one of the two objects has one.
                    bool touching = Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
                    string message = touching && contacts.Add((a, b)) ? "OnTriggerEnter2D" : !touching && contacts.Remove((a, b)) ? "OnTriggerExit2D" : null;
                    if (message == null) continue;
                    foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, message, b);
                    foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(m, message, a);
                }
        }
    }
}

namespace UnityEngine.UI
{
    public class RawImage : Component { public Rect uvRect = new(0, 0, 1, 1); }
    public class Image : Component { public Sprite sprite; }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        static int buildIndex;
        public static Scene GetActiveScene() => new(buildIndex);
        /// <summary>
        /// Only records the index; Unity would also replace the scene's objects.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => buildIndex = sceneBuildIndex;
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Component
    {
        public Color color = new(1, 1, 1, 1);
        public float intensity = 1;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}

namespace Cinemachine
{
    using UnityEngine;

    public struct LensSettings { public float OrthographicSize; }
    public class CinemachineBasicMultiChannelPerlin { public float m_AmplitudeGain; }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow;
        public LensSettings m_Lens;
        readonly CinemachineBasicMultiChannelPerlin noise = new();

        /// <summary>
        /// Always returns the noise object, even where Cinemachine would find no such stage and
        /// give null.
        /// </summary>
        public T GetCinemachineComponent<T>() where T : class => noise as T;

        // Keeps its target in the middle of the view, at its own depth.
        void Update()
        {
            if (Follow != null) transform.position = new Vector3(Follow.position.x, Follow.position.y, transform.position.z);
        }
    }
}
