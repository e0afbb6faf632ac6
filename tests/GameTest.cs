using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds one scene at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the example does, from an empty save of the test's own, and reads what it shows.</summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter ();

    protected GameTest ()
    {
        PlayerPrefs.path = Path.GetTempFileName ();
        Console.SetOut (output);
    }

    public void Dispose ()
    {
        Console.SetOut (console);
        File.Delete (PlayerPrefs.path);
    }

    /// <summary>Starts in English, after writing the given keys into the save.</summary>
    protected static CatCollection Start (params (string key, int value)[] save) => StartIn ("en-US", save);

    protected static CatCollection StartIn (string culture, params (string key, int value)[] save)
    {
        CultureInfo.CurrentUICulture = new CultureInfo (culture);
        foreach (var (key, value) in save) {
            PlayerPrefs.SetInt (key, value);
        }
        Game.Start ();
        return GameObject.Find ("Main Camera").GetComponent<CatCollection> ();
    }

    protected static void Play (params string[] commands)
    {
        foreach (var command in commands) {
            Game.Command (command);
        }
    }

    protected static string TextOf (string name) => GameObject.Find (name).GetComponentInChildren<Text> ().text;

    protected static Vector3 At (string name) => GameObject.Find (name).transform.localPosition;

    protected int Lines (string line) => output.ToString ().Split ('\n').Count (l => l == line);
}
