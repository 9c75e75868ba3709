/*
 * Stand-in for the Unity engine: saved settings, the application, input, camera, animation, sprites,
 * audio, scene loading and the UI components, with no rendering and no sound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace UnityEngine
{
    // Kept as KEY=value lines in the file named by PLAYER_PREFS, else PlayerPrefs.txt.
    public static class PlayerPrefs
    {
        static string Path { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(Path))
                foreach (string[] pair in File.ReadAllLines(Path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2))
                    values[pair[0]] = pair[1];
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Load().TryGetValue(key, out string value) && int.TryParse(value, out int result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = Load();
            values[key] = value.ToString();
            // Writes the file on every call, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(Path, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Application
    {
        public static bool quitting;
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        /// <summary>
        /// Only prints and sets quitting, while Unity's Quit closes the player.
        /// </summary>
        public static void Quit() { Console.WriteLine("Quit"); quitting = true; }
    }

    public static class WWW
    {
        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }

    public static class Input
    {
        internal static bool mouseDown;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }

    // The stand-in's screen is measured in world units.
    public class Camera : Behaviour
    {
        public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] internal string trigger;
        [NonSerialized] internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public void SetTrigger(string name) { trigger = name; }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] float started = float.NaN;
        public void Play() { started = Time.time; }
        public void Stop() { started = float.NaN; }
        public bool isPlaying { get { return clip != null && Time.time < started + clip.length; } }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Any name succeeds and stores a value here, while Unity returns false for a name the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            event Action listeners;
            public void AddListener(Action call) { listeners += call; }
            public void Invoke() { if (listeners != null) listeners(); }
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
