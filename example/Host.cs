/*
 * Turns one line of text into one action against the running engine and then, for most commands,
 * advances one 0.02 s frame so scripts can react. Start must run before anything else. It clears
 * the engine, seeds Random from GAME_SEED when that parses as an integer, registers the scenes and
 * loads Splash. Run reads the first word as the command and the second as an object name, and
 * keeps the rest whole. With and Press look the object up among active ones and report through
 * Engine.Output when it is missing. Show prints the loaded scene's active objects, then one line
 * per board block.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part of the engine: registers the scenes, seeds Random, loads Splash, runs the
/// frames and turns the player's typed commands into clicks, drags, keys and focus changes.
/// </summary>
public class Host
{
    /// <summary>
    /// True once a script has asked the engine to quit or the quit command has run; Main stops
    /// reading input then.
    /// </summary>
    public bool Quit => Engine.QuitRequested || stopped;
    bool stopped;

    public void Start()
    {
        Engine.Reset();
        string seed = Environment.GetEnvironmentVariable("GAME_SEED");
        if (int.TryParse(seed, out int s)) UnityEngine.Random.InitState(s);
        Scenes.Register();
        Engine.LoadScene("Splash");
    }

    public void Frames(int count)
    {
        // Stops early when a script requests quit mid-run; a count of zero or less runs no frame.
        for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.Frame();
    }

    public void Run(string line)
    {
        // At most three parts, so the last one keeps its spaces: "type inputProfile new player"
        // sets the text to "new player".
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        switch (w[0])
        {
            // Seconds become whole frames: wait 1 gives 50 frames, and wait 0.005 gives
            // round(0.25) = 0, raised to the minimum of 1. Like show, quit and unknown commands,
            // it skips the single frame at the end of Run.
            case "wait": Frames(Math.Max(1, (int)Math.Round(Float(w[1]) / 0.02f))); return;
            case "press":
                // "press btnPlay LoadLevel Map" splits into method LoadLevel and argument Map;
                // with no argument the method gets null.
                string[] call = w[2].Split(' ', 2);
                Press(w[1], call[0], call.Length > 1 ? call[1] : null);
                break;
            case "type": With<InputField>(w[1], f => f.text = w.Length > 2 ? w[2] : ""); break;
            case "slide": With<Slider>(w[1], s => s.value = Float(w[2])); break;
            case "toggle": With<Toggle>(w[1], t => t.isOn = !t.isOn); break;
            case "down": Input.MovePointer(Float(w[1]), Float(w[2])); Input.PointerDown(); break;
            case "move": Input.MovePointer(Float(w[1]), Float(w[2])); break;
            case "up": Input.PointerUp(); break;
            // The command's argument is not read; Escape is always pressed.
            case "key": Input.PressKey(KeyCode.Escape); break;
            case "focus": Engine.Broadcast("OnApplicationFocus", w[1] == "on"); break;
            case "show": Engine.Output(Show()); return;
            case "quit": stopped = true; return;
            default: Engine.Output("unknown command: " + line); return;
        }
        // One frame lets the engine deliver the change, for example pointer messages or an Update
        // that reacts to a new field text.
        Frames(1);
    }

    static float Float(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void With<T>(string name, Action<T> act)
    {
        GameObject go = GameObject.Find(name);
        T c = go != null ? go.GetComponent<T>() : default;
        if (c == null) Engine.Output("no active " + typeof(T).Name + " named " + name);
        else act(c);
    }

    static void Press(string name, string method, string arg)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { Engine.Output("no active object named " + name); return; }
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            // Takes the first behaviour, in component order, that has a public instance method of
            // that name. Only the first parameter receives the argument, converted with the
            // invariant culture, so "1.5" becomes the float 1.5.
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? new object[0]
                : new[] { Convert.ChangeType(arg, ps[0].ParameterType, CultureInfo.InvariantCulture) };
            Engine.Call(mb, method, args);
            return;
        }
        Engine.Output("no public method " + method + " on " + name);
    }

    /// <summary>The screen: the scene, each active object with its text, slider and button, and the board.</summary>
    public static string Show()
    {
        var sb = new StringBuilder("== " + Application.loadedLevelName + "\n");
        foreach (GameObject go in Engine.Objects.ToList())
        {
            // An object tagged block, or one under such an ancestor, is left to the block lines
            // below.
            if (InBlock(go)) continue;
            sb.Append(go.name);
            if (go.GetComponent<Text>() is Text t) sb.Append(" \"" + t.text + "\"");
            if (go.GetComponent<Slider>() is Slider s) sb.Append($" {s.value:0.##}/{s.maxValue:0.##}");
            if (go.GetComponent<Button>() is Button b) sb.Append(b.interactable ? " [on]" : " [off]");
            if (go.GetComponent<Toggle>() is Toggle tg) sb.Append(tg.isOn ? " [x]" : " [ ]");
            if (go.GetComponent<Rigidbody>() != null) sb.Append($" at {go.transform.position.x:0.##},{go.transform.position.y:0.##}");
            sb.Append('\n');
        }
        foreach (BlockControll b in Engine.Objects.Select(o => o.GetComponent<BlockControll>()).Where(b => b != null)
                     .OrderBy(b => b.idCol).ThenBy(b => b.idRow).ToList())
        {
            GameObject[] tiles = b.GetComponent<TileCreator>().tile;
            // Colours print only when the block is tiled and every tile exists, otherwise a dash;
            // tiles with colours 2, 0 and 5 print "2 0 5".
            string colours = b.IsTiledBlock() && tiles.All(x => x != null)
                ? string.Join(" ", tiles.Select(x => x.GetComponent<TileDetector>().tileColor)) : "-";
            sb.Append($"block {b.idCol} {b.idRow} type {b.type} shield {b.shield:0.##} tiles {colours}" +
                      $" at {b.transform.position.x:0.##},{b.transform.position.y:0.##}\n");
        }
        return sb.ToString().TrimEnd();
    }

    static bool InBlock(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.gameObject.tag == "block") return true;
        return false;
    }
}
