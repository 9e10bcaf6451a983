// Stand-in for the Unity engine's plain holders (renderers, materials, audio, animator, camera,
// player prefs kept in memory, application, time, screen, debug, coroutine waits, social). What a
// device would show or play is printed on standard output.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material(string name) { this.name = name; }
    }

    public class Texture : Object { public Texture(string name) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field in this stub; Unity's material property gives a renderer its own copy on
        /// first read, while here an assigned material stays shared.
        /// </summary>
        public Material material = new Material("Default");
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth;
        public readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake, loop;
        public float volume = 1f;

        public void Play() => Console.WriteLine($"sound: {clip?.name}, volume {volume:0.00}");
    }

    public class Animator : Behaviour { public float speed = 1f; }
    public class Camera : Behaviour { }
    public class ParticleSystem : Component { }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
        private static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static string GetString(string key) => strings.TryGetValue(key, out var v) ? v : "";
        public static void SetString(string key, string value) => strings[key] = value;
        public static float GetFloat(string key) => floats.TryGetValue(key, out var v) ? v : 0f;
        public static void SetFloat(string key, float value) => floats[key] = value;
        public static void DeleteAll() { strings.Clear(); floats.Clear(); }
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string identifier = "", productName = "";
        public static int loadedLevel => Runtime.SceneIndex;

        public static void LoadLevel(int index) => Runtime.RequestLoad(index);
        public static void LoadLevel(string name) => Runtime.RequestLoad(Array.IndexOf(Runtime.SceneNames, name));
        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);

        /// <summary>
        /// Unity's Quit closes the player and is ignored in the editor; this stub prints and sets
        /// the flag that ends the host's loop.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            Runtime.QuitRequested = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static ScreenOrientation orientation;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Social
    {
        private static readonly Local local = new Local();
        public static void ReportScore(long score, string board, Action<bool> callback) => local.ReportScore(score, board, callback);
    }
}
