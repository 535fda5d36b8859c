// The start: loads the first scene, then runs the game from commands on standard input, one a line.
// What the game logs goes to standard output.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
    const string Usage = "commands: click PATH | wait SECONDS | move PATH X Y Z | drag DX DY | send PATH METHOD [ARG] | show PATH | prefs | scene";

    public static void Main()
    {
        // Start has to run before the loop. It resets the engine and registers the scenes before
        // the first one loads, and every later command acts on that world.
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>A fresh game on the loading screen.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(Scenes.First);
    }

    public static void Wait(float seconds)
    {
        // Frames are counted at 60 a second and rounded, so 0.5 seconds gives 30 frames and a zero
        // or negative time gives none.
        for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Engine.Frame();
    }

    /// <summary>An object by name, or by a path of names such as "LevelsContent/3"; active ones first.</summary>
    public static GameObject Find(string path)
    {
        var names = path.Split('/');
        // Matching walks up from the last name: "LevelsContent/3" needs an object named 3 whose
        // parent is named LevelsContent. The first name may still have parents of its own above
        // it.
        bool Matches(Transform t, int i) => t != null && t.name == names[i] && (i == 0 || Matches(t.parent, i - 1));
        var found = Engine.Objects.Where(g => Matches(g.transform, names.Length - 1)).ToList();
        // When several objects match, an active one wins; otherwise the first in Engine.Objects
        // order is used, even if it is inactive. No match gives null.
        return found.FirstOrDefault(g => g.activeInHierarchy) ?? found.FirstOrDefault();
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any locale. Text that is not a number
    /// throws a FormatException.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Runs one command; the actions are followed by one frame.</summary>
    public static void Run(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Empty pieces are dropped, so repeated spaces do no harm and a blank line does nothing,
        // not even the echo. A path therefore cannot contain a space.
        if (a.Length == 0) return;
        Console.WriteLine("> " + line);
        var go = a.Length > 1 ? Find(a[1]) : null;
        // The second word of wait and drag is a number, not a path, so a failed lookup is an error
        // only for the other commands.
        if (a.Length > 1 && go == null && a[0] != "wait" && a[0] != "drag")
        {
            Console.WriteLine($"no object {a[1]}");
            return;
        }
        // The when guards send a wrong argument count to default, which prints the usage text.
        switch (a[0])
        {
            case "click" when a.Length == 2:
                // The topmost button under the tap: children draw over parents, later siblings over earlier ones.
                var button = go.GetComponentsInChildren<Button>().LastOrDefault(b => b.enabled && b.interactable);
                if (button == null) Console.WriteLine($"nothing to press at {a[1]}");
                else button.onClick.Invoke();
                break;
            case "wait" when a.Length == 2:
                Wait(F(a[1]));
                return;
            case "move" when a.Length == 5:
                go.transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4]));
                break;
            case "drag" when a.Length == 3:
                // Only the level scenes build a RotPad, so on the loading and menu screens this
                // prints a message instead.
                var pad = GameObject.Find("RotPad");
                if (pad == null) Console.WriteLine("no rotate pad here");
                else pad.GetComponent<TouchPad>().Drag(new Vector2(F(a[1]), F(a[2])));
                break;
            case "send" when a.Length >= 3:
                // An optional fourth word is passed as a string argument; without one, null is
                // passed.
                go.SendMessage(a[2], a.Length > 3 ? a[3] : null);
                break;
            case "show" when a.Length == 2:
                Show(go);
                return;
            case "prefs":
                foreach (var kv in PlayerPrefs.All.OrderBy(kv => kv.Key)) Console.WriteLine($"  \"{kv.Key}\" = {kv.Value}");
                return;
            case "scene":
                Console.WriteLine("  " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                return;
            default:
                Console.WriteLine(Usage);
                return;
        }
        // Only click, move, drag and send reach this frame, so commands that only read the state
        // never advance the game.
        Engine.Frame();
    }

    static void Show(GameObject go)
    {
        var t = go.transform;
        Console.WriteLine($"  {go.name}: {(go.activeInHierarchy ? "active" : "inactive")}, position {t.position}, scale {t.localScale}, {t.childCount} children");
        // Text and Image lines print only when the object has those components, and a missing
        // sprite shows as none.
        if (go.GetComponent<Text>() is Text text) Console.WriteLine($"  text \"{text.text}\", {text.color}");
        if (go.GetComponent<Image>() is Image image)
            Console.WriteLine($"  image {image.sprite?.name ?? "none"}, fill {image.fillAmount:F2}, {image.color}");
    }
}
