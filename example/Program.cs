/*
 * Drives the game from the console: Main resets the host, registers the three scene builders,
 * loads the main menu and runs one frame, then reads one command per line and hands it to Run. Run
 * turns each command into host input followed by frames, or into a read of a script member or a
 * stored preference. Scripts are found by simple type name in the assembly that holds GameManager,
 * then looked for among the host's live objects. Output from the Record channel is echoed,
 * indented, beneath the echoed command.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIns;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds each scene, runs frames, and turns typed commands into taps,
/// keys, swipes and trigger reports.
/// </summary>
public static class Program
{
    public static void RegisterScenes()
    {
        Host.RegisterScene("MainMenu", MainMenuScene.Build);
        Host.RegisterScene("Selection", SelectionScene.Build);
        Host.RegisterScene("Level", LevelScene.Build);
    }

    /// <summary>Starts the game as the player does: the first scene and its first frame.</summary>
    public static void Start()
    {
        Host.Reset();
        RegisterScenes();
        // The pointer starts at the screen centre with 0 as its second argument, the value Swipe
        // uses when lifting.
        Host.SetPointer(new Vector3(Screen.width / 2f, Screen.height / 2f, 0), 0);
        Host.LoadScene("MainMenu");
        Host.Frame();
    }

    public static int Main(string[] args)
    {
        Record.Written += line => Console.WriteLine("  " + line);
        // The first argument, when given, sets where saved data lives; otherwise a hoop-example
        // folder under the temp path is used.
        Host.PersistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "hoop-example");
        Start();
        string line;
        // The loop ends on quit, end of input or a quit request from the host.
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            // Only ArgumentException is reported and the loop goes on; other exceptions end the
            // program.
            try
            {
                Console.Write(Run(line));
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        // The exit code is 1 if the host recorded any error during the run.
        return Host.Errors.Count == 0 ? 0 : 1;
    }

    /// <summary>Does one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Repeated spaces are dropped, so "tap  X.y" splits like "tap X.y".
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] rest = words.Skip(1).ToArray();
        switch (words[0])
        {
            case "tap":
                // Tap and key each advance one frame; swipe, hit and wait advance frames
                // themselves.
                Tap(rest[0], rest.Skip(1).ToArray());
                Host.Frame();
                return string.Empty;
            case "key":
                // Enum.Parse throws ArgumentException on an unknown key name, which Main reports.
                Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest[0]));
                Host.Frame();
                return string.Empty;
            case "swipe":
                Swipe(float.Parse(rest[0], CultureInfo.InvariantCulture));
                return string.Empty;
            case "hit":
                return Hit(rest[0], rest[1]);
            case "wait":
                Host.Run(float.Parse(rest[0], CultureInfo.InvariantCulture));
                return string.Empty;
            case "show":
                return rest[0] + " = " + Show(rest[0]) + "\n";
            case "prefs":
                return rest[0] + " = " + Prefs(rest[0]) + "\n";
            default:
                throw new ArgumentException("commands: tap Script.method [arg...], key Escape, swipe DX, hit Script TAG, wait SECONDS, show Script.field, prefs KEY, quit");
        }
    }

    static Type ScriptType(string name)
    {
        // Only the simple name is compared and the first match wins, so namespaces are ignored.
        Type type = typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == name);
        if (type == null) throw new ArgumentException("no script " + name);
        return type;
    }

    static MonoBehaviour Find(Type type)
    {
        // The type must match exactly: looking for dailyRewardEndless doesn't return a Rewards,
        // its subclass.
        foreach (GameObject go in Host.LiveObjects())
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
                if (mb.GetType() == type && go.activeInHierarchy) return mb;
        return null;
    }

    /// <summary>A button wired to Script.method is pressed, with the arguments its inspector passes.</summary>
    public static void Tap(string target, params string[] args)
    {
        string[] parts = target.Split('.');
        MonoBehaviour script = Find(ScriptType(parts[0]));
        if (script == null) throw new ArgumentException("no active " + parts[0]);
        // The first method with that name and that many parameters is chosen, public or not.
        MethodInfo method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == args.Length);
        if (method == null) throw new ArgumentException("no handler " + target);
        object[] values = method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        // A handler that returns an IEnumerator is run as a coroutine on its own script.
        if (Host.Call(script, method, values) is IEnumerator routine) script.StartCoroutine(routine);
    }

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type == typeof(GameObject))
            return Host.Find(text) ?? throw new ArgumentException("no object " + text);
        // Other types are parsed invariantly, so "2.5" gives 2.5 for a float parameter.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The finger moves sideways from where it is, a step each frame, then lifts.</summary>
    public static void Swipe(float dx)
    {
        Vector3 from = Input.mousePosition;
        // For example, dx -75 gives 75 / 20 = 3 steps, to -25, -50 and -75 from the start; dx 10
        // gives 0, raised to 1 step.
        int steps = Math.Max(1, (int)Math.Abs(dx) / 20);
        for (int i = 1; i <= steps; i++)
        {
            Host.SetPointer(from + new Vector3(dx * i / steps, 0, 0), 1);
            Host.Frame();
        }
        // The lift runs no frame of its own.
        Host.SetPointer(Input.mousePosition, 0);
    }

    /// <summary>The physics engine reports that the script's object entered the nearest active trigger with that tag.</summary>
    public static string Hit(string scriptName, string tag)
    {
        MonoBehaviour script = Find(ScriptType(scriptName));
        if (script == null) throw new ArgumentException("no active " + scriptName);
        Component trigger = null;
        float nearest = float.MaxValue;
        foreach (GameObject go in Host.LiveObjects())
        {
            // Both 3D and 2D colliders count as triggers.
            Component c = (Component)go.GetComponent<Collider>() ?? go.GetComponent<Collider2D>();
            float d = c == null ? 0 : Vector3.Distance(go.transform.position, script.transform.position);
            // Distance is measured from the script's object; on a tie the first one found is kept.
            if (c != null && go.tag == tag && go.activeInHierarchy && d < nearest)
            {
                trigger = c;
                nearest = d;
            }
        }
        if (trigger == null) return "no active trigger tagged " + tag + "\n";
        Host.SendTrigger(script.gameObject, trigger);
        Host.Frame();
        return string.Empty;
    }

    public static string Show(string target)
    {
        string[] parts = target.Split('.');
        Type type = ScriptType(parts[0]);
        FieldInfo field = type.GetField(parts[1], BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        // Properties are tried only when no field matches, and only static ones.
        PropertyInfo property = field == null ? type.GetProperty(parts[1], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic) : null;
        if (field == null && property == null) throw new ArgumentException("no field " + target);
        bool isStatic = field != null ? field.IsStatic : true;
        // If no active instance exists, this falls back to the first object, active or not, whose
        // first MonoBehaviour has that type.
        MonoBehaviour script = isStatic ? null : Find(type) ?? Host.LiveObjects().Select(g => g.GetComponent<MonoBehaviour>()).FirstOrDefault(m => m != null && m.GetType() == type);
        if (!isStatic && script == null) throw new ArgumentException("no " + parts[0] + " in this scene");
        object value = field != null ? field.GetValue(script) : property.GetValue(null);
        return Describe(value);
    }

    static string Describe(object value)
    {
        // Order matters: Text and Image are caught before the general cases, and numbers before
        // arrays.
        switch (value)
        {
            case null: return "null";
            case Text text: return "\"" + text.text + "\"";
            // The comparison with null uses Unity's equality, so an object that has been destroyed
            // but is still referenced shows as destroyed.
            case GameObject go: return go == null ? "destroyed" : go.activeInHierarchy ? "active" : "inactive";
            case Image image: return "sprite " + (image.sprite == null ? "none" : image.sprite.name) + ", fill " + image.fillAmount.ToString(CultureInfo.InvariantCulture);
            case Slider slider: return slider.value.ToString(CultureInfo.InvariantCulture);
            case IFormattable number: return number.ToString(null, CultureInfo.InvariantCulture);
            // Elements are described one by one, so an int array {0, 20} prints as "[0, 20]".
            case Array array: return "[" + string.Join(", ", array.Cast<object>().Select(Describe)) + "]";
            default: return value.ToString();
        }
    }

    public static string Prefs(string key)
    {
        if (!PlayerPrefs.HasKey(key)) return "(not set)";
        // A stored string is shown quoted; otherwise a float is tried with NaN as the mark of
        // absence, and failing that the int.
        string text = PlayerPrefs.GetString(key, null);
        if (text != null) return "\"" + text + "\"";
        float number = PlayerPrefs.GetFloat(key, float.NaN);
        return float.IsNaN(number) ? PlayerPrefs.GetInt(key).ToString() : number.ToString(CultureInfo.InvariantCulture);
    }
}
