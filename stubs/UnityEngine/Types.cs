// A stand-in of the Unity engine: its values, built-in components, GUI, PlayerPrefs and
// Application, with only what src/ calls and what the host's part needs. Not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Mathf
    {
        /// <summary>Moves current towards target as a critically damped spring over Time.deltaTime.</summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            if (smoothTime <= 0f)
            {
                currentVelocity = 0f;
                return target;
            }
            float omega = 2f / smoothTime, offset = current - target;
            float decay = (float)Math.Exp(-omega * Time.deltaTime);
            float pull = (currentVelocity + omega * offset) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * pull) * decay;
            return target + (offset + pull) * decay;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen here is always 800 by 480, unlike Unity, which reports the real window.
        /// </summary>
        public static int width => 800;
        public static int height => 480;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Nothing applies velocity to the transform here and there is no gravity, unlike Unity's
        /// physics, which moves the body.
        /// </summary>
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never turns false again here, unlike Unity, where it clears when the clip
        /// ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        const float pixelsPerUnit = 48f;

        public static Camera main
        {
            get
            {
                var c = GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
                return c != null && c.enabled ? c : null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 p) =>
            new Vector3(Screen.width / 2f + (p.x - transform.position.x) * pixelsPerUnit,
                        Screen.height / 2f + (p.y - transform.position.y) * pixelsPerUnit, p.z - transform.position.z);
    }

    public static class GUI
    {
        /// <summary>The boxes drawn in this frame, for the host to read.</summary>
        public static List<Rect> boxes = new List<Rect>();
        public static void Box(Rect position, string text) => boxes.Add(position);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in a text file in the working folder, unlike Unity, which uses a
        /// per-platform store.
        /// </summary>
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Prefs[key] = value;
        public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
    }

    public static class Application
    {
        static List<string> levels = new List<string>();
        internal static string next;
        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel => levels.IndexOf(loadedLevelName);
        /// <summary>Set by Quit, for the host.</summary>
        public static bool quit { get; private set; }

        public static void LoadLevel(string name) => next = name;
        /// <summary>
        /// Indexes follow the order in which levels were first loaded, unlike Unity's build
        /// settings, and an index that has not been loaded yet throws.
        /// </summary>
        public static void LoadLevel(int index) => next = levels[index];
        public static void Quit() => quit = true;

        internal static void Load(string name)
        {
            if (!levels.Contains(name))
                levels.Add(name);
            loadedLevelName = name;
            next = null;
        }
    }
}
