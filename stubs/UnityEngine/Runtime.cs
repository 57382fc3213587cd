// Stand-in for the Unity engine's services (UnityEngine): the log, the screen, simulated time, input,
// resources read from the project's Resources folder, sound sources that print the clip they play
// (there is no sound device), the line renderer and collider as plain data, and stored preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[Log] " + message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("[Warning] " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[Error] " + message);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; }
        public static int height { get; internal set; }
    }

    /// <summary>
    /// Simulated time: every frame is one sixtieth of a second, so runs repeat exactly.
    /// </summary>
    public static class Time
    {
        internal static int FrameCount;

        public static float deltaTime
        {
            get { return 1f / 60; }
        }

        public static float timeSinceLevelLoad
        {
            get { return FrameCount / 60f; }
        }
    }

    /// <summary>
    /// The keys and the mouse (the finger) as the player sets them for the current frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        internal static bool Button, ButtonDown, ButtonUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && ButtonDown;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && Button;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && ButtonUp;
        }
    }

    /// <summary>
    /// Assets under the Resources folder copied beside the assembly, named by their path without
    /// the extension.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            var key = type.Name + ":" + path;
            Object asset;
            if (Loaded.TryGetValue(key, out asset))
                return asset;

            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;

            if (type == typeof(TextAsset))
                asset = new TextAsset(File.ReadAllText(file));
            else if (type == typeof(Texture))
                asset = new Texture(File.ReadAllBytes(file));
            else if (type == typeof(AudioClip))
                asset = new AudioClip();
            else
                return null;
            asset.name = Path.GetFileNameWithoutExtension(file);
            return Loaded[key] = asset;
        }

        public static void UnloadAsset(Object asset)
        {
            foreach (var key in Loaded.Where(pair => ReferenceEquals(pair.Value, asset)).Select(pair => pair.Key).ToList())
                Loaded.Remove(key);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Texture : Object
    {
        /// <summary>
        /// The size is read from the PNG header: width and height are big-endian at bytes 16 and 20.
        /// </summary>
        internal Texture(byte[] png)
        {
            width = png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19];
            height = png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23];
        }

        public int width { get; private set; }
        public int height { get; private set; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        internal bool IsPlaying;

        public void Play()
        {
            IsPlaying = true;
            Report(clip);
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        internal static void Report(AudioClip clip)
        {
            if (clip != null)
                Console.WriteLine("[Sound] " + clip.name);
        }
    }

    public class LineRenderer : Component
    {
        [SerializeField] internal Vector3[] Points = new Vector3[2];
        [SerializeField] internal Color StartColor, EndColor;
        [SerializeField] internal float StartWidth, EndWidth;

        public void SetColors(Color start, Color end)
        {
            StartColor = start;
            EndColor = end;
        }

        public void SetWidth(float start, float end)
        {
            StartWidth = start;
            EndWidth = end;
        }

        public void SetPosition(int index, Vector3 position)
        {
            Points[index] = position;
        }
    }

    public class BoxCollider : Component
    {
        public Vector3 size = Vector3.one;
    }

    /// <summary>
    /// Preferences kept as text in the file that the player names, written at every change so they
    /// survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(Player.PrefsFile)
                                  ? File.ReadAllLines(Player.PrefsFile).Select(line => line.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                                  : new Dictionary<string, string>();
                return _values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(Player.PrefsFile, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        internal static void Reload()
        {
            _values = null;
        }
    }
}
