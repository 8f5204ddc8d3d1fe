// Stand-in for the rest of UnityEngine that the game's scripts call: math types, time, screen, input,
// logging, PlayerPrefs, the camera, 2D bodies and colliders, and components that only hold what the
// scripts set (LineRenderer, Animation, AudioSource, Light). Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    }

    /// <summary>Holds Euler angles only: the scripts set and turn rotations but never compose them.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>The frame's length, 60 frames a second unless the host sets another.</summary>
        public static float deltaTime { get; set; } = 1 / 60f;
        /// <summary>
        /// Fixed at 0.02 with no setter, while Unity's fixedDeltaTime defaults to 0.02 but can be
        /// assigned.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 portrait screen, where Unity reports the size of the actual display
        /// or window.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    /// <summary>The finger as a mouse; the host sets the position and each edge for one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonDown, buttonUp;
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static bool quitRequested;
        /// <summary>
        /// Only saves PlayerPrefs and raises quitRequested for the host to read; unlike Unity's
        /// Application.Quit, nothing shuts down.
        /// </summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            quitRequested = true;
        }
    }

    /// <summary>Kept in one file whose path the host sets, read on first use and written by Save.</summary>
    public static class PlayerPrefs
    {
        static string file = "playerprefs.txt";
        static Dictionary<string, string> values;

        public static string path { get => file; set { file = value; values = null; } }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        static float Get(string key, float defaultValue) => Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => (int)Get("int " + key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get("float " + key, defaultValue);
        public static void SetInt(string key, int value) => Values["int " + key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Values["float " + key] = value.ToString(CultureInfo.InvariantCulture);
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
    }

    /// <summary>An orthographic camera: orthographicSize world units above and below its centre.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        /// <summary>
        /// Takes the first active object that carries a Camera, where Unity's Camera.main returns
        /// the enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Active.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        float Height => orthographicSize * 2;
        float Width => Height * Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            ((p.x - transform.position.x) / Width + 0.5f) * Screen.width,
            ((p.y - transform.position.y) / Height + 0.5f) * Screen.height, p.z - transform.position.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            (p.x / Screen.width - 0.5f) * Width + transform.position.x,
            (p.y / Screen.height - 0.5f) * Height + transform.position.y, p.z + transform.position.z);
    }

    /// <summary>Moved by the frame loop: gravity times gravityScale is added to the velocity, and the
    /// velocity to the position.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1, mass = 1;
        // A force acts over one physics step.
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public enum LineTextureMode { Stretch, Tile }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader with the given name, where Unity returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) => this.shader = shader;
    }

    public class LineRenderer : Component
    {
        public Material material;
        public Color startColor, endColor;
        public float startWidth, endWidth;
        public int numCornerVertices, numCapVertices;
        public bool useWorldSpace;
        Vector3[] positions = new Vector3[0];

        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        [Obsolete] public void SetVertexCount(int count) => positionCount = count;
        [Obsolete] public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    /// <summary>Remembers the clip played; playing sends the named event methods to its object, as a
    /// clip's events do.</summary>
    public class Animation : Behaviour
    {
        public string lastPlayed;
        public List<string> events = new List<string>();
        public void Play() => Play("default");
        public void Play(string animation)
        {
            lastPlayed = animation;
            foreach (var method in events)
                gameObject.SendMessage(method);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public enum Space { World, Self }
}
