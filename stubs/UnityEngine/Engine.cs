// Stand-in for the Unity engine: the values, components and services that the scripts call, kept and read back plainly.
// What Unity would show or play is printed, a line each: sounds, animation states, logs, the rank and the quit.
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
        public static Vector2 zero => new Vector2(0, 0);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // z degrees about the z axis, then x about the x axis, then y about the y axis, as Unity's.
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            var s = MathF.Sin(degrees * MathF.PI / 360);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(degrees * MathF.PI / 360));
        }

        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00}, {w:0.00})";
    }

    public struct Bounds { public Vector3 size; }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Time
    {
        public static float timeScale = 1, fixedDeltaTime = 0.02f, realtimeSinceStartup;
        public static int frameCount;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int sleepTimeout, width = 1080;
    }

    public enum KeyCode { None, Escape }

    // The host presses them; they are true for the one frame that follows.
    public static class Input
    {
        public static bool mouseButton0;
        public static KeyCode keyDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton0;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public static class Application
    {
        public static bool quit;
        public static void Quit() { quit = true; Console.WriteLine("Application.Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text) => labels.Add(text);
    }

    // Kept in a plain text file in the current folder, a key and its value a line, as a phone keeps them between runs.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static int GetInt(string key) => Prefs.GetValueOrDefault(key);
        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void DeleteAll() { Prefs.Clear(); Save(); }
        public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + " " + p.Value));
    }

    // The game service's leaderboard, a sign-in service that is not rebuilt: the best score reported to each board, for this run.
    public static class Social
    {
        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!boards.TryGetValue(board, out var best) || score > best)
                boards[board] = score;
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            if (boards.Count == 0)
                Console.WriteLine("rank: no score reported");
            foreach (var b in boards)
                Console.WriteLine("rank: " + b.Key + " " + b.Value);
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class AudioListener { public static float volume = 1; }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public void Play() => Console.WriteLine("sound: " + clip.name + " play");
        public void Stop() => Console.WriteLine("sound: " + clip.name + " stop");
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound: " + clip.name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        // A force for one physics step on a body of mass 1.
        public void AddForce(Vector2 force) =>
            velocity = new Vector2(velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime);
    }

    public class Collider2D : Component
    {
        public Bounds bounds => new Bounds { size = this is BoxCollider2D box ? box.size : Vector2.zero };
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    // Animation clips are missing art; a clip whose effect the scripts read back turns a child on or off by its name,
    // as Unity's clips bind objects by their path.
    public class Animator : Component
    {
        public string state;
        public Dictionary<string, (string child, bool active)> clips = new Dictionary<string, (string, bool)>();

        public void Play(string stateName)
        {
            state = stateName;
            Console.WriteLine("animation: " + gameObject.name + " " + stateName);
            if (clips.TryGetValue(stateName, out var clip))
                transform.Find(clip.child).gameObject.SetActive(clip.active);
        }
    }

    public class ParticleSystem : Component
    {
        public readonly TextureSheetAnimationModule textureSheetAnimation = new TextureSheetAnimationModule();

        public class TextureSheetAnimationModule
        {
            public readonly Sprite[] sprites = new Sprite[1];
            public void SetSprite(int index, Sprite sprite) => sprites[index] = sprite;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
    public class Image : Component { public Sprite sprite; }
    public class Button : Component { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // At the end of the frame the current objects go and the scene is built anew.
        public static void LoadScene(string sceneName) => PlayerLoop.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}
