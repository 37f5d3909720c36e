// Stand-in for the rest of the Unity engine (UnityEngine) that the game calls: values, time, input,
// the camera, resources, player prefs, logging, and colliders, bodies and renderers that only keep
// the values set on them (no physics, no rendering).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
        public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f); } }
        public static Color red { get { return new Color(1f, 0f, 0f); } }
        public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }

        /// <summary>
        /// Compares each channel exactly, while Unity's Color equality treats colours within a tiny
        /// tolerance as equal.
        /// </summary>
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object other) { return other is Color color && this == color; }
        public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }

        public static Color LerpUnclamped(Color x, Color y, float t)
        {
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float value
        {
            // NextDouble never returns 1, whereas Unity's Random.value includes 1.0 in its range.
            get { return (float)random.NextDouble(); }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        LinuxPlayer
    }

    /// <summary>The player settings that the host sets; OpenURL is the system's part.</summary>
    public static class Application
    {
        public static string productName = string.Empty;
        public static string identifier = string.Empty;
        public static string companyName = string.Empty;

        public static RuntimePlatform platform
        {
            // Always LinuxPlayer here, whatever the machine, unlike Unity, which reports the
            // platform actually running.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void OpenURL(string url)
        {
            // Writes the address to standard output instead of opening it as Unity does.
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Time
    {
        public static float deltaTime
        {
            // A fixed frame length taken from Engine, where Unity measures the real length of the
            // last frame; time below is likewise the frame count times that length.
            get { return Engine.FrameTime; }
        }

        public static float time
        {
            get { return Engine.frameCount * Engine.FrameTime; }
        }
    }

    public enum KeyCode
    {
        P,
        R
    }

    /// <summary>Input as the host sets it: the pointer, mouse button 0 and keys down this frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseButtonHeld;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button)
        {
            // Only button 0 can read as held here; Unity reports the other mouse buttons as well.
            return button == 0 && mouseButtonHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }

        internal static void Clear()
        {
            keysDown.Clear();
            mouseButtonHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, while Unity reads the real window size.
        /// </summary>
        public const int width = 1280;
        public const int height = 720;
    }

    /// <summary>An orthographic camera; Camera.main is the first active one.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Ignores the MainCamera tag that Unity requires; the first enabled camera on an active
        /// object is returned.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.ActiveObjects())
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>
        /// Ignores the camera's rotation and projection mode, mapping points as an unrotated
        /// orthographic camera would, unlike Unity.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 d = world - transform.position;
            return new Vector3(Screen.width * 0.5f * (1f + d.x / (orthographicSize * aspect)), Screen.height * 0.5f * (1f + d.y / orthographicSize), d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 d = new Vector3((screen.x / (Screen.width * 0.5f) - 1f) * orthographicSize * aspect, (screen.y / (Screen.height * 0.5f) - 1f) * orthographicSize, screen.z);
            return transform.position + d;
        }
    }

    /// <summary>Prefabs that the host registered; text files under Resources/; blank art.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            prefabs[path] = asset;
        }

        public static Object Load(string path)
        {
            Object asset;
            if (prefabs.TryGetValue(path, out asset) && asset != null)
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }

        public static T Load<T>(string path) where T : Object, new()
        {
            // When nothing is found this returns a new empty asset named after the path, except
            // for TextAsset, whereas Unity returns null.
            return Load(path) as T ?? (typeof(T) == typeof(TextAsset) ? null : new T { name = path });
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
    }

    /// <summary>Kept in the file that the host names, so they outlive a restart; else in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string file;

        public static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                ints.Clear();
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        int split = line.LastIndexOf('=');
                        ints[line.Substring(0, split)] = int.Parse(line.Substring(split + 1), CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
            if (file != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, int> pair in ints)
                {
                    lines.Add(pair.Key + "=" + pair.Value.ToString(CultureInfo.InvariantCulture));
                }
                File.WriteAllLines(file, lines);
            }
        }

        public static void DeleteAll()
        {
            ints.Clear();
            if (file != null)
            {
                File.Delete(file);
            }
        }
    }

    /// <summary>Plays nothing: it keeps its clip and settings and whether it is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }

    public class LineRenderer : Component
    {
        public Material material;
        public float startWidth;
        public float endWidth;
        Vector3[] positions = new Vector3[0];

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    /// <summary>Draws nothing: it keeps the last sphere asked for.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static Vector3 lastSphereCenter;
        public static float lastSphereRadius;

        public static void DrawSphere(Vector3 center, float radius)
        {
            lastSphereCenter = center;
            lastSphereRadius = radius;
        }
    }
}
