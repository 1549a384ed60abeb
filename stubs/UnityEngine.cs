// Stand-in for the Unity 4 engine: the members the scripts call, plus PlayerLoop, which runs the
// frames the way Unity's player does. It draws and plays nothing: what a player would see or
// hear is written to the console, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public enum KeyCode { Escape }
    public enum TouchPhase { Ended }
    public enum TextAnchor { UpperCenter }
    public struct Quaternion { public static Quaternion identity; }
    public struct Color { public float r, g, b, a; }
    public struct Touch { public TouchPhase phase; }
    public struct Ray { public Vector3 origin, direction; }
    public struct RaycastHit
    {
        public Collider collider;
        public Rigidbody rigidbody => collider.rigidbody;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public float sqrMagnitude => x * x + y * y + z * z;
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// In Unity this conversion also gives false for a destroyed object. Here it is only a null
        /// check, so a destroyed GameObject still tests true.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            // The copies are shallow, children are not copied, and no Awake is sent. The copied
            // started flag also means a clone of a started script never gets Start, while Unity
            // calls Awake and Start on clones.
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = copy;
                copy.components.Add(k);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Unity defers destruction to the end of the frame, accepts any Object and destroys
        /// children too. This stub removes the object at once, throws on a non-GameObject, and
        /// leaves its children in the scene, where they count as inactive.
        /// </summary>
        public static void Destroy(Object o)
        {
            var g = (GameObject)o;
            PlayerLoop.scene.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            PlayerLoop.coroutines.RemoveAll(c => c.owner.gameObject == g);
            Console.WriteLine("destroyed " + g.name);
        }
    }

    public class GameObject : Object
    {
        public string tag;
        public bool activeSelf = true;
        public List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            PlayerLoop.scene.Add(this);
        }
        public bool activeInHierarchy =>
            activeSelf && PlayerLoop.scene.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Renderer renderer => GetComponent<Renderer>();
        public void SetActive(bool value)
        {
            activeSelf = value;
            Console.WriteLine(name + (value ? " shown" : " hidden"));
        }
        public static GameObject Find(string name) => PlayerLoop.scene.Find(g => g.name == name && g.activeInHierarchy);
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as MonoBehaviour)?.Send("Awake");
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal void Send(string message) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Step(new PlayerLoop.Coroutine { owner = this, routine = routine });
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }
        public List<Transform>.Enumerator GetEnumerator() => children.GetEnumerator();
    }

    public class Rigidbody : Component
    {
        public Vector3 position { get => transform.position; set => transform.position = value; }
    }
    public class Collider : Component { }
    public class SphereCollider : Collider { public float radius = 0.5f; }
    public class Material : Object { public Color color; }
    public class Renderer : Component { public Material material; }
    public class ParticleAnimator : Component { public Color[] colorAnimation = new Color[5]; }
    public class AudioClip : Object { public float length; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        float end;
        public bool isPlaying => Time.time < end;
        public void Play()
        {
            end = Time.time + clip.length;
            PlayOneShot(clip);
        }
        public void PlayOneShot(AudioClip sound)
        {
            if (!AudioListener.pause) Console.WriteLine("sound " + sound.name + " at volume " + volume);
        }
    }
    public static class AudioListener { public static bool pause; }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity maps pixel coordinates through the camera's projection. Here the screen x and y
        /// become world x and y directly, and the ray runs along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 point) => new Ray
        {
            origin = new Vector3(point.x, point.y, transform.position.z),
            direction = new Vector3(0, 0, 1)
        };
    }

    public static class Physics
    {
        // The nearest sphere that the ray (with a unit direction) meets within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float nearest = maxDistance;
            // Only SphereColliders are tested here, while Unity's Raycast can hit any collider.
            foreach (var s in PlayerLoop.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<SphereCollider>()))
            {
                Vector3 d = s.transform.position - ray.origin;
                float along = d.x * ray.direction.x + d.y * ray.direction.y + d.z * ray.direction.z;
                float off = s.radius * s.radius - (d.sqrMagnitude - along * along);
                float t = along - (float)Math.Sqrt(off);
                if (off >= 0 && t >= 0 && t <= nearest)
                {
                    nearest = t;
                    hit.collider = s;
                }
            }
            return hit.collider != null;
        }
    }

    public static class Input
    {
        /// <summary>The key held down, and the key that went down this frame.</summary>
        public static KeyCode? held, down;
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => held == key;
        public static bool GetKeyDown(KeyCode key) => down == key;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Time
    {
        public static float time;
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static int loadedLevel;
        public static void LoadLevel(string name) => PlayerLoop.nextLevel = name;
        public static void LoadLevel(int index) => LoadLevel(PlayerLoop.levels[index]);
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void Quit()
        {
            PlayerLoop.quit = true;
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// The host's part of the engine: the scene, the levels in build order with the builder that
    /// fills a level's scene, and one frame of the player loop.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Coroutine { public MonoBehaviour owner; public IEnumerator routine; public float resume; }

        public static string[] levels;
        public static Action<string> build;
        public static List<GameObject> scene = new List<GameObject>();
        public static bool quit;
        internal static string nextLevel;
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>True while a level is to be loaded, a script to be started or a coroutine waits.</summary>
        public static bool busy => nextLevel != null || coroutines.Count > 0
            || scripts.Any(m => !m.started && running(m));
        public static IEnumerable<MonoBehaviour> scripts => scene.SelectMany(g => g.components.OfType<MonoBehaviour>());
        static bool running(MonoBehaviour m) => m.enabled && m.gameObject.activeInHierarchy;

        internal static void Step(Coroutine c)
        {
            coroutines.Remove(c);
            if (!c.routine.MoveNext()) return;
            // In Unity, yield null resumes on the next frame. Here resume equals the current time,
            // so a coroutine started in Update steps again during that same frame's coroutine
            // pass.
            c.resume = Time.time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0);
            coroutines.Add(c);
        }

        public static void Frame()
        {
            // Unity's Time.time is scaled by timeScale. Here it always advances by 1/60 and
            // ignores timeScale.
            Time.time += 1 / 60f;
            var frameScripts = scripts.ToList();
            foreach (var m in frameScripts.Where(m => !m.started))
                if (running(m)) { m.started = true; m.Send("Start"); }
            foreach (var m in frameScripts)
                if (running(m)) m.Send("Update");
            foreach (var c in coroutines.Where(c => Time.time >= c.resume).ToList())
                if (coroutines.Contains(c)) Step(c);

            var balls = scene.Where(g => g.activeInHierarchy && g.GetComponent<Rigidbody>())
                .SelectMany(g => g.components.OfType<SphereCollider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < balls.Count; i++)
                for (int j = i + 1; j < balls.Count; j++)
                {
                    float reach = balls[i].radius + balls[j].radius;
                    if ((balls[i].transform.position - balls[j].transform.position).sqrMagnitude >= reach * reach) continue;
                    now.Add((balls[i], balls[j]));
                    if (touching.Contains((balls[i], balls[j]))) continue;
                    foreach (var m in balls[i].gameObject.components.Concat(balls[j].gameObject.components).OfType<MonoBehaviour>())
                        m.Send("OnCollisionEnter");
                }
            touching = now;

            Input.down = null;
            Input.touches = new Touch[0];
            if (nextLevel == null) return;
            scene.Clear();
            coroutines.Clear();
            Application.loadedLevel = Array.IndexOf(levels, nextLevel);
            Console.WriteLine("level " + nextLevel);
            build(nextLevel);
            nextLevel = null;
        }
    }
}
