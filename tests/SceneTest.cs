/*
 * Base for scene tests: the static constructor points PLAYER_PREFS at a temp file and calls
 * Scenes.Register once. Load writes the given prefs into that file, destroys a leftover
 * PlayerSelected object, seeds Random, loads the scene and runs one Engine.Frame. Find, TextOf and
 * IsShown then look up objects by name.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads a scene through the example, as a fresh start of the game with the given saved settings.
public abstract class SceneTest
{
    /// <summary>
    /// Every test shares this one file and each Load overwrites it, which is why the assembly turns
    /// off parallel tests.
    /// </summary>
    static readonly string prefs = Path.GetTempFileName();

    static SceneTest()
    {
        System.Environment.SetEnvironmentVariable("PLAYER_PREFS", prefs);
        Scenes.Register();
    }

    protected static void Load(int scene, string savedPrefs = "")
    {
        File.WriteAllText(prefs, savedPrefs);
        PlayerSelected kept = Object.FindObjectOfType<PlayerSelected>();
        if (kept)
        {
            Object.Destroy(kept.gameObject);
        }
        Application.quitting = false;
        // A fixed seed gives each load the same random sequence.
        Random.InitState(7);
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    protected static T Find<T>(string name)
    {
        // A name with no object makes this throw, so use IsShown to check for presence.
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string TextOf(string name)
    {
        return Find<Text>(name).text;
    }

    protected static bool IsShown(string name)
    {
        return GameObject.Find(name) != null;
    }
}
