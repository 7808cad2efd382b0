// A stand-in for the Unity engine, which no registry serves: only the members that the game's scripts
// call, and a frame loop (Engine, the host's side) that runs them as the engine would. Sound is a printed
// line, and physics moves bodies and reports overlaps of box colliders with no collision response.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 0f ? this * (1f / magnitude) : this;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public record struct Vector3Int(int x, int y, int z);

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;
        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
    }

    // What the host holds down this frame: axes by name, and the buttons, keys and "mouse N" pressed.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> down = new HashSet<string>();
        /// <summary>
        /// An axis jumps straight to the held value here, whereas Unity's GetAxis eases keyboard
        /// axes toward it over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxisRaw(string axisName) => MathF.Sign(GetAxis(axisName));
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(string name) => down.Contains(name);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        static Object Live(Object o) => o is null || o.destroyed ? null : o;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(Live(a), Live(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Components are copied field by field, so arrays held by a copied script are shared with
        /// the original, whereas Unity gives the copy its own serialized arrays.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => Engine.Add(original.Clone());
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Instantiate(original);
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.eulerAngles;
            return copy;
        }
        /// <summary>
        /// Only game objects can be destroyed in this stub: passing a component throws an
        /// InvalidCastException, whereas Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here; in Unity the length comes from the audio data.
        /// </summary>
        public float length = 1f;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }
        public Transform transform => (Transform)components[0];
        public void SetActive(bool value) => activeSelf = value;
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.activeSelf && o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();

        internal GameObject Clone()
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.name += "(Clone)";
            copy.components = components.Select(c => c.CloneFor(copy)).ToList();
            return copy;
        }
        internal void Send(string method, params object[] args)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(script, method, args);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name => gameObject.name;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localEulerAngles;
        /// <summary>
        /// This stub has no parents, so world and local angles are one value.
        /// </summary>
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        float end;
        public bool isPlaying => Time.time < end;
        public void Play()
        {
            PlayOneShot(clip);
            end = Time.time + clip.length;
        }
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip.name + " " + volume);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    // The host's side of the engine: the running scene, its layout by name, and one frame at a time.
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        public static string sceneName;
        public static Action<string> layout;
        internal static string next;
        internal static List<GameObject> doomed = new List<GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        public static GameObject Add(GameObject obj)
        {
            scene.Add(obj);
            return obj;
        }

        public static void Load(string name)
        {
            scene.ForEach(o => o.destroyed = true);
            scene.Clear();
            doomed.Clear();
            touching.Clear();
            next = null;
            sceneName = name;
            layout(name);
        }

        internal static void Call(MonoBehaviour script, string method, params object[] args)
        {
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
        }

        static IEnumerable<MonoBehaviour> Scripts(GameObject obj) => obj.components.OfType<MonoBehaviour>().Where(s => obj.activeSelf && s.enabled);

        /// <summary>
        /// Physics runs once per frame after every Update, using the frame's delta, whereas Unity
        /// steps it on a fixed timestep before Update.
        /// </summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            for (int i = 0; i < scene.Count; i++)
            {
                foreach (MonoBehaviour script in Scripts(scene[i]).Where(s => !s.started).ToList())
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            foreach (GameObject obj in scene.ToList())
            {
                foreach (MonoBehaviour script in Scripts(obj).Where(s => s.started))
                {
                    Call(script, "Update");
                }
            }
            Step(dt);
            foreach (GameObject obj in doomed)
            {
                obj.destroyed = true;
                scene.Remove(obj);
            }
            doomed.Clear();
            if (next != null)
            {
                Load(next);
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            // Boxes are compared by transform position alone, with no offset, rotation or scale,
            // unlike Unity's BoxCollider2D.
            return MathF.Abs(d.x) < (a.size.x + b.size.x) / 2f && MathF.Abs(d.y) < (a.size.y + b.size.y) / 2f;
        }

        static void Step(float dt)
        {
            List<GameObject> live = scene.Where(o => o.activeSelf).ToList();
            foreach (Rigidbody2D rb in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(rb => rb != null))
            {
                rb.velocity += Physics2D.gravity * (rb.gravityScale * dt);
                rb.transform.position += (Vector3)(rb.velocity * dt);
                rb.transform.localEulerAngles += new Vector3(0f, 0f, rb.angularVelocity * dt);
            }
            List<BoxCollider2D> boxes = live.SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (!Overlap(a, b))
                    {
                        continue;
                    }
                    // Unity reports a contact only when at least one of the two colliders has a
                    // Rigidbody2D; this stub reports every overlapping pair, and sends solid
                    // contacts only as OnCollisionStay2D, without Unity's OnCollisionEnter2D and
                    // OnCollisionExit2D.
                    if (a.isTrigger || b.isTrigger)
                    {
                        now.Add((a, b));
                    }
                    else
                    {
                        a.gameObject.Send("OnCollisionStay2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.Send("OnCollisionStay2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Except(touching))
            {
                a.gameObject.Send("OnTriggerEnter2D", b);
                b.gameObject.Send("OnTriggerEnter2D", a);
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Except(now).Where(p => !p.Item1.gameObject.destroyed && !p.Item2.gameObject.destroyed))
            {
                a.gameObject.Send("OnTriggerExit2D", b);
                b.gameObject.Send("OnTriggerExit2D", a);
            }
            touching = now;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object
    {
    }

    public class Tilemap : Component
    {
        Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        public TileBase GetTile(Vector3Int position) => tiles.GetValueOrDefault(position);
        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
            {
                tiles.Remove(position);
            }
            else
            {
                tiles[position] = tile;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.next = sceneName;
    }
}
