// Does Unity's part for the game: builds the scene the scripts expect, runs the frame loop and
// takes typed commands, one a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Reads commands until standard input ends, where ReadLine gives null, then Quit sends
    /// OnApplicationQuit to every scene object and writes PlayerPrefs to the save file.
    /// </summary>
    static void Main ()
    {
        Start ();
        string line;
        while ((line = Console.ReadLine ()) != null) {
            Command (line);
        }
        Scene.Quit ();
    }

    /// <summary>
    /// Passing false to SetParent keeps localPosition at zero under the parent instead of
    /// preserving a world position; a null parent leaves the object at the root.
    /// </summary>
    static GameObject Make (string name, GameObject parent, params Type[] components)
    {
        var g = new GameObject (name, components);
        g.transform.SetParent (parent?.transform, false);
        return g;
    }

    /// <summary>
    /// The child must be named "Text" so that paths such as "bt1/Text" find it and
    /// GetComponentInChildren&lt;Text&gt; reaches it from the parent.
    /// </summary>
    static GameObject WithText (string name, GameObject parent = null, params Type[] components)
    {
        var g = Make (name, parent, components);
        Make ("Text", g, typeof(Text));
        return g;
    }

    /// <summary>Builds the scene and the prefabs as Unity would load them, then runs the first frame.</summary>
    public static void Start ()
    {
        Scene.Clear ();
        // The game scripts sit on the camera, so any command that starts with "Main Camera"
        // reaches them through SendMessage.
        var cam = Make ("Main Camera", null, typeof(Camera), typeof(CatCollection), typeof(AdManager), typeof(cattc));
        // Camera.main in the stub looks for this tag, and the tap command uses Camera.main.
        cam.tag = "MainCamera";
        // Under the stub's mapping, the screen centre (320, 568) lies over world x 0, z 4.
        cam.transform.position = new Vector3 (0, 10, 4);
        var game = cam.GetComponent<CatCollection> ();
        // Each clip gets its own AudioSource, so Play prints which clip sounded, for example
        // "sound: meow1".
        AudioSource Sound (string clip)
        {
            var s = (AudioSource)cam.AddComponent (typeof(AudioSource));
            s.clip = new AudioClip { name = clip };
            return s;
        }
        game.SoundTap = Sound ("tap");
        game.MeowSound1 = Sound ("meow1");
        game.MeowSound2 = Sound ("meow2");
        game.MeowSound3 = Sound ("meow3");
        game.SoundCollection = Sound ("collection");
        game.SparkleEffect = (ParticleSystem)cam.AddComponent (typeof(ParticleSystem));
        game.ball = Make ("ball", null);

        Make ("rakuten", null);
        foreach (var name in new[] { "bt1", "bt2", "tut1", "tut2", "vi" }) {
            WithText (name);
        }
        Make ("arr", null);
        Make ("arr2", null);
        for (var i = 1; i <= 5; i++) {
            // Builds tim1 to tim5, each with a Text child and a child named "Image", so paths such
            // as "tim1/Text" resolve.
            Make ("Image", WithText ("tim" + i, null, typeof(catfin)), typeof(Image));
        }
        game.cata = Make ("cata", null);
        WithText ("head", game.cata);
        WithText ("foot", game.cata);
        var list = Make ("list", game.cata, typeof(NewBehaviourScript));
        Make ("contxt", Make ("conf", null), typeof(Text));
        WithText ("Butfin", Make ("finish", null));
        Make ("0", null);

        // The entry is built with no parent and then taken out of the scene by Prefab, so only its
        // clones are ever found by Find or updated by frames.
        var entry = new GameObject ("entry", typeof(RectTransform));
        Make ("Image", Make ("node", entry, typeof(Image)), typeof(Image));
        Make ("text", entry, typeof(Text));
        WithText ("b", entry, typeof(Button), typeof(catbut), typeof(CollectionButton));
        Scene.Prefab (entry);
        // The field is non-public, so reflection is the only way to assign it from here.
        typeof(NewBehaviourScript).GetField ("prefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (list.GetComponent<NewBehaviourScript> (), entry.transform);
        for (var i = 1; i <= 24; i++) {
            // Registers 24 cat prefabs, gcat1 to gcat24, out of the scene, so
            // Resources.Load("gcat5") returns one for the game to instantiate.
            var cat = Scene.Prefab (new GameObject ("gcat" + i, typeof(Animator), typeof(Collider), typeof(catp)));
            cat.tag = "cat";
            Resources.assets ["gcat" + i] = cat;
        }
        // This first frame runs Start on every active script, after all the references above are
        // in place.
        Scene.Frame ();
    }

    /// <summary>Runs one typed command and then one frame; "wait S" runs S seconds of frames.</summary>
    public static void Command (string line)
    {
        var words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
        } else if (words [0] == "wait") {
            // The cast truncates S times 60. The loop runs one frame fewer than that and the frame
            // at the end of Command adds the last one, so "wait 1" gives 60 frames, while "wait 0"
            // or "wait 0.01" gives only the final frame.
            for (var n = (int)(float.Parse (words [1], CultureInfo.InvariantCulture) * 60); n > 1; n--) {
                Scene.Frame ();
            }
        } else if (words [0] == "tap") {
            var cat = GameObject.Find (words [1]);
            if (cat == null) {
                Console.WriteLine ("no cat " + words [1]);
            } else {
                // The press is seen only by the frame at the end of this command, because
                // Scene.Frame clears mouseButtonDown afterwards.
                Input.mousePosition = Camera.main.WorldToScreenPoint (cat.transform.position);
                Input.mouseButtonDown = true;
            }
        } else if (words [0] == "show") {
            // Joins the remaining words, so names that contain spaces, such as "Main Camera", can
            // be shown.
            var g = GameObject.Find (string.Join (" ", words.Skip (1)));
            Console.WriteLine (g == null ? "no object" : g.name + " at " + g.transform.localPosition + " text \"" + g.GetComponentInChildren<Text> ()?.text + "\" sprite " + g.GetComponentInChildren<Image> ()?.sprite?.name);
        } else {
            // A trailing int, or failing that a bool, becomes the argument. Of the words left, the
            // last is the method and the rest name the object: "tim1 finish" calls finish on tim1
            // with no argument.
            var last = words [words.Length - 1];
            object arg = int.TryParse (last, out var number) ? number : bool.TryParse (last, out var flag) ? flag : null;
            if (arg != null) {
                words = words.SkipLast (1).ToArray ();
            }
            var target = GameObject.Find (string.Join (" ", words.SkipLast (1)));
            // A single word such as "away" leaves no object name, so the command is rejected here.
            if (target == null || words.Length < 2) {
                Console.WriteLine ("no object for: " + line);
            } else {
                target.SendMessage (words [words.Length - 1], arg);
            }
        }
        // Every command, blank ones included, ends with one frame, so a tap or a message takes
        // effect before the next command.
        Scene.Frame ();
    }
}
