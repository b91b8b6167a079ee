// Stand-in for the Unity engine's plain types: time, saved preferences, application, random numbers,
// maths, logging, screen, camera, vectors, colours, sprites, textures, audio, animator, social user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    // Simulated time: the host's frames advance it, never the wall clock.
    public static class Time
    {
        public static float timeScale = 1f;

        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup { get; internal set; }

        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = realtimeSinceStartup = 0f;
        }
    }

    // Kept in a file under Application.persistentDataPath, so progress survives a restart.
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string file;

        private static Dictionary<string, int> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
                if (values == null || path != file)
                {
                    file = path;
                    values = new Dictionary<string, int>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.LastIndexOf('\t');
                            values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each set writes the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
        }

        internal static void Reload()
        {
            values = null;
        }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(Path.GetTempPath(), "Vision") : path;
            }
        }

        // Opens nothing: prints the address.
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    // Seeded the same at each reset, so a run can be repeated.
    public static class Random
    {
        private static System.Random random = new System.Random(0);

        /// <summary>The upper bound is exclusive.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble is below 1, so max is never returned, while Unity's float Range includes
            // max.
            return min + (float) random.NextDouble() * (max - min);
        }

        public static int RandomRange(int min, int max)
        {
            return Range(min, max);
        }

        internal static void Reset()
        {
            random = new System.Random(0);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return Math.Min(Math.Max(value, min), max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here; in Unity Screen.width and Screen.height are read-only.
        /// </summary>
        public static int width { get; set; } = 1920;

        public static int height { get; set; } = 1080;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // The MainCamera tag is not checked, so any camera found counts, while Unity's
            // Camera.main gives the first enabled camera tagged MainCamera.
            get { return FindObjectOfType<Camera>(); }
        }

        public float aspect
        {
            // Taken from the screen size, 1920 over 1080 giving about 1.78, while a Unity camera
            // uses its own viewport and the aspect can be set.
            get { return (float) Screen.width / Screen.height; }
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { name = texture.name, texture = texture, rect = rect };
        }
    }

    // Blank pixels and no codec: a PNG holds only its signature and the size.
    public class Texture2D : Object
    {
        private static readonly byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public int width { get; private set; }

        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public byte[] EncodeToPNG()
        {
            return signature.Concat(BitConverter.GetBytes(width)).Concat(BitConverter.GetBytes(height)).ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            if (data.Length < 16 || !data.Take(8).SequenceEqual(signature))
                return false;
            width = BitConverter.ToInt32(data, 8);
            height = BitConverter.ToInt32(data, 12);
            return true;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    // Plays no sound: keeps only whether the source is playing.
    public class AudioSource : Behaviour
    {
        private bool playing, paused;

        public bool isPlaying
        {
            get { return playing && !paused; }
        }

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void UnPause()
        {
            paused = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }

    // Plays no animation.
    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Social
    {
        // The user that the game services stand-in signs in; before that, an unauthenticated one.
        public static ILocalUser localUser { get; internal set; } = new LocalUser();
    }

    internal class LocalUser : ILocalUser
    {
        public string userName { get; set; } = "";

        public bool authenticated { get; set; }

        public Texture2D image { get; set; }
    }
}
