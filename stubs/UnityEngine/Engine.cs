/*
 * Stand-in for the Unity engine: the host's part, which the example and the tests drive. It keeps the
 * scene's objects, loads scenes registered by index, runs frames, and reads the player's commands.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        public static float frameTime = 0.02f;
        public static int frameCount { get; private set; }
        internal static List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static Vector3? click;
        static bool loading;

        public static void Register(int index, Action buildScene) { scenes[index] = buildScene; }

        // Prefabs are assets: kept out of the scene, never updated nor found.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go)) objects.Remove(g);
            return go;
        }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => g.activeInHierarchy).ToArray(); }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.ToArray().SelectMany(t => Tree(t.gameObject)));
        }

        // Sends Awake and OnEnable, or OnDisable, to the behaviours that the change switches on or off.
        internal static void Activate(GameObject go, bool on)
        {
            if (loading) return;
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (on && !b.awoken) { b.awoken = true; b.Send("Awake"); }
                if (!on) b.StopAllCoroutines();
                if (b.enabled) b.Send(on ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static void Load(int index)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.kept).ToArray()) Object.Destroy(go);
            GameObject[] before = objects.ToArray();
            loading = true;
            scenes[index]();
            loading = false;
            foreach (GameObject go in objects.Except(before).Where(g => g.transform.parent == null && g.activeSelf).ToArray()) Activate(go, true);
        }

        public static void Frame()
        {
            frameCount++;
            MonoBehaviour[] all = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in all)
                if (!b.started && b.isActiveAndEnabled) { b.started = true; b.Send("Start"); }
            // Unlike Unity, where OnMouseDown needs a Collider hit under the pointer, a click here
            // reaches every active and enabled behaviour whose position rounds to the same
            // whole-number x and y as the click, with z ignored: clicking at (2.4, 3.6) gives tile
            // (2, 4, 0), so objects at (2, 4, -1) and (1.6, 4.3, 0) both get it.
            if (click.HasValue)
                foreach (MonoBehaviour b in all)
                    if (b.isActiveAndEnabled && Tile(b.transform.position) == Tile(click.Value)) b.Send("OnMouseDown");
            foreach (MonoBehaviour b in all) if (b.isActiveAndEnabled) b.Send("Update");
            foreach (MonoBehaviour b in all) if (!b.destroyed && b.gameObject.activeInHierarchy) b.StepCoroutines();
            foreach (MonoBehaviour b in all) if (b.isActiveAndEnabled) b.Send("LateUpdate");
            click = null;
            Input.mouseDown = false;
        }

        static Vector3 Tile(Vector3 p) { return new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), 0); }

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += frameTime) Frame();
        }

        public static void Click(float x, float y)
        {
            click = Input.mousePosition = new Vector3(x, y, 0);
            Input.mouseDown = true;
            Frame();
        }

        // As in Unity, a button that is not active in the hierarchy, disabled or not interactable ignores it.
        public static void Press(string name)
        {
            GameObject go = GameObject.Find(name);
            Button button = go == null ? null : go.GetComponent<Button>();
            if (button == null || !button.enabled || !button.interactable)
            {
                Console.WriteLine("press " + name + ": ignored, no active, enabled and interactable button of that name");
                return;
            }
            button.onClick.Invoke();
            Frame();
        }

        public static void Show()
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.activeSelf).ToArray()) Show(go, "");
        }

        static void Show(GameObject go, string indent)
        {
            string line = indent + go.name + " " + go.transform.position;
            foreach (Component c in go.components)
            {
                if (c is Text t && t.enabled) line += " text=\"" + t.text + "\"" + (t.color.Equals(Color.white) ? "" : " color=" + t.color);
                if (c is Image i && i.enabled)
                    line += (i.sprite ? " sprite=" + i.sprite.name : "") + (i.fillAmount < 1 ? " fill=" + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "")
                        + (i.color.Equals(Color.white) ? "" : " color=" + i.color);
                if (c is SpriteRenderer r && r.sprite) line += " sprite=" + r.sprite.name;
                if (c is Button b) line += " button=" + (b.enabled && b.interactable ? "on" : "off");
                if (c is Animator a && a.enabled)
                    line += " anim=" + (a.runtimeAnimatorController ? a.runtimeAnimatorController.name : "") + "/" + a.trigger + "/"
                        + string.Join(",", a.bools.Where(p => p.Value).Select(p => p.Key));
                if (c is AudioSource s && s.clip) line += " audio=" + s.clip.name + (s.isPlaying ? " playing" : " stopped");
            }
            Console.WriteLine(line);
            foreach (Transform child in go.transform.children.Where(t => t.gameObject.activeSelf)) Show(child.gameObject, indent + "  ");
        }

        // One command a line: press NAME, click X Y, wait SECONDS, show, quit; a line starting with # is skipped.
        public static void Run(TextReader input)
        {
            string line;
            while (!Application.quitting && (line = input.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0 || words[0].StartsWith("#")) continue;
                float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
                if (words[0] == "quit") return;
                else if (words[0] == "show") Show();
                else if (words[0] == "press" && words.Length > 1) Press(string.Join(" ", words.Skip(1)));
                else if (words[0] == "click" && numbers.Length == 2 && !numbers.Any(float.IsNaN)) Click(numbers[0], numbers[1]);
                else if (words[0] == "wait" && numbers.Length == 1 && !float.IsNaN(numbers[0])) Wait(numbers[0]);
                else Console.WriteLine("commands: press NAME | click X Y | wait SECONDS | show | quit");
            }
        }
    }
}
