// The start: does the engine's part for the game. It loads the main menu, then takes one command
// a line from standard input and runs at least one frame after each (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each line of text into one game action, and nearly every line then advances the game by
/// one Engine.Frame, so the output reflects the frame that follows the command.
/// </summary>
public static class Program
{
    // Only the store's answer calls these: a tap would pass the purchase check.
    static readonly string[] StoreOnly = { "PurchaseSuccessful", "PurchaseFailed", "UnlockAllCarMech" };

    public static void Main(string[] args)
    {
        // With no arguments, prefsFile is null and File.Exists(null) is false, so nothing is read,
        // and the write at the end is skipped too.
        string prefsFile = args.FirstOrDefault();
        if (File.Exists(prefsFile)) PlayerPrefs.ReadFrom(prefsFile);
        Load();
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
        // The prefs are written to any path that was given, even one that did not exist at start,
        // so the first run creates the file that later runs read.
        if (prefsFile != null) PlayerPrefs.WriteTo(prefsFile);
    }

    public static void Load()
    {
        // Indexes 1 and 2 are the build indexes that LoadScene and pendingScene look up, so the
        // game's own scene loads by index reach these builders.
        Engine.scenes[1] = Scenes.Menu;
        Engine.scenes[2] = Scenes.Gameplay;
        // LoadScene builds the menu and runs Awake and OnEnable; the frame after it runs the first
        // Start calls before any command is read.
        Engine.LoadScene(1);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, and a blank line returns here without running a
        // frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        try
        {
            switch (w[0])
            {
                case "wait":
                    // Seconds become frames by rounding seconds / FrameLength, and the count
                    // starts at 1 because the frame at the end of Run is the last one: "wait 1"
                    // gives 30, so 29 frames here plus 1. "wait 0" runs only that final frame.
                    for (int i = 1; i < Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Engine.FrameLength); i++) Engine.Frame();
                    break;
                case "key":
                    // Engine.Frame clears the keys at its end, so a pressed key is down for
                    // exactly the one frame that follows.
                    Engine.Press(Enum.Parse<KeyCode>(w[1]));
                    break;
                case "axis":
                    // Unlike a key, an axis value stays held across frames until another axis
                    // command changes it.
                    Engine.Hold(w[1], float.Parse(w[2], CultureInfo.InvariantCulture));
                    break;
                case "trigger":
                    Trigger(w[1], w[2]);
                    break;
                case "screen":
                    foreach (GameObject go in Engine.objects.Where(g => g.transform.parent == null).ToList()) Print(go, 0);
                    break;
                default:
                    // Any other first word is Class.Method, and the remaining words are joined
                    // with single spaces into one argument.
                    Tap(w[0], w.Length > 1 ? string.Join(" ", w.Skip(1)) : null);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // A missing word, a bad number or an unknown key lands here; other exception types are
            // not caught. The frame below still runs after this message.
            Console.WriteLine("Cannot read: " + line);
        }
        // A Start, an Update or a pending scene load triggered by the command takes effect in this
        // frame.
        Engine.Frame();
    }

    // The first component of that class on an active object.
    public static MonoBehaviour Live(string className) =>
        Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).FirstOrDefault(c => c.GetType().Name == className);

    // A button wired to a public method of the game's component, with its argument.
    static void Tap(string command, string arg)
    {
        // Only the form "Class.Method" splits into exactly two parts; "Class" alone or three parts
        // finds no method.
        string[] parts = command.Split('.');
        MonoBehaviour target = Live(parts[0]);
        // A method must be public, must be declared on the component's own class rather than
        // inherited, and must take one parameter when an argument was given or none when it was
        // not. Names in StoreOnly are always refused.
        MethodInfo m = parts.Length != 2 || target == null || StoreOnly.Contains(parts[1]) ? null
            : target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .FirstOrDefault(x => x.Name == parts[1] && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) Console.WriteLine("No button for: " + command);
        else Engine.Invoke(m, target, arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
    }

    static void Trigger(string objectName, string tag)
    {
        GameObject target = Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == objectName);
        // The other party is the first active object with that tag that also has a Collider; a
        // tagged object with no Collider is skipped.
        Collider other = Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag(tag)).Select(g => g.GetComponent<Collider>()).FirstOrDefault(c => c != null);
        if (target == null || other == null) Console.WriteLine("No active " + objectName + " or collider tagged " + tag);
        else target.SendMessage("OnTriggerEnter", other);
    }

    static void Print(GameObject go, int depth)
    {
        // The check is on the object itself, because the recursion below never reaches the
        // children of an inactive parent.
        if (!go.activeSelf) return;
        // Each level of depth indents by two spaces.
        StringBuilder line = new StringBuilder(new string(' ', 2 * depth) + go.name);
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Text t) line.Append(" \"" + t.text + "\"");
            // A fill is printed only below 1, and with at most two decimals: 0.333 prints as "fill
            // 0.33".
            if (c is Image i && i.fillAmount < 1) line.Append(" fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
            if (c is Button b && !b.interactable) line.Append(" not interactable");
            if (c is Slider s) line.Append(" value " + s.value.ToString(CultureInfo.InvariantCulture));
        }
        Vector3 p = go.transform.localPosition;
        // The position is printed only when it is not the origin.
        if (p.x != 0 || p.y != 0 || p.z != 0) line.Append(" at " + p);
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++) Print(go.transform.GetChild(i).gameObject, depth + 1);
    }
}
