// Stand-in for the Unity engine (not Unity's code): time, touch input, the camera on a 1280 x 720 screen,
// rendering and sound that draw and play nothing, Debug, PlayerPrefs in memory, and attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; } = 0.02f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount => Host.touch.HasValue ? 1 : 0;
        /// <summary>
        /// The index is not read: the one touch the host holds is returned, unlike Unity, which
        /// returns the touch at the given index.
        /// </summary>
        public static Touch GetTouch(int index) => Host.touch.Value;
    }

    public class Camera : Behaviour
    {
        internal static readonly List<Camera> all = new List<Camera>();
        internal const float ScreenWidth = 1280, ScreenHeight = 720;

        public float orthographicSize = 5;
        /// <summary>
        /// The aspect is fixed by the 1280 x 720 screen and cannot be set, unlike Unity, where it
        /// follows the camera's viewport and can be assigned.
        /// </summary>
        public float aspect => ScreenWidth / ScreenHeight;

        public static Camera main => all.FirstOrDefault(c => c.enabled && !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy && c.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / ScreenWidth - 0.5f) * orthographicSize * 2 * aspect, c.y + (p.y / ScreenHeight - 0.5f) * orthographicSize * 2, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * 2 * aspect) + 0.5f) * ScreenWidth, ((p.y - c.y) / (orthographicSize * 2) + 0.5f) * ScreenHeight, p.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => cam.WorldToScreenPoint(worldPoint);
    }

    /// <summary>Draws nothing; bounds are those of a sprite of the stand-in-only size (1 x 1) through the transform.</summary>
    public class Renderer : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public Bounds bounds
        {
            get
            {
                var (min, max) = Physics2D.WorldBox(transform, size);
                return new Bounds { size = max - min };
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer { }

    public class AudioClip : Object { }

    /// <summary>Plays nothing: writes one line naming the clip, volume and pitch.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1);

        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine($"[sound] {clip?.name} volume {volume * volumeScale:0.00} pitch {pitch:0.00}");
    }

    /// <summary>Plays no animation: keeps the bool parameters (a trigger reads back as a set bool); nothing reads integers back.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name) => bools[name] = true;
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetInteger(string name, int value) { }
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1;
        public float startSpeed { get; set; } = 5;
        public float emissionRate { get; set; } = 10;

        public void Play() { }
        public void Stop() { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>In memory for the process; All is stand-in only.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> ints = new SortedDictionary<string, int>();

        public static int GetInt(string key) => ints.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
        public static IEnumerable<KeyValuePair<string, int>> All => ints;
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int minLines, int maxLines) { }
    }
}
