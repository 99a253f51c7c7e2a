/*
 * Sets the settings address before anything else, then builds scene 0 and turns each line of
 * standard input into one command. Blank lines are skipped; any other line is echoed with "> " and
 * handed to Run. An exception a command throws is printed with "!" and reading goes on, so one bad
 * line does not end the session. Most commands act and then advance exactly one frame, so Start,
 * Update, coroutines and queued plug-in callbacks can react to them. "wait" advances by seconds,
 * while "show" and "prefs" only print.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays Unity's part: starts the settings server's stand-in, loads scene 0 and runs the commands
// read from standard input (see the README).
public static class Program
{
    public static void Main()
    {
        // This must come before Scenes.Start, because the menu scene builds GameData's three
        // server URLs from SettingsAddress while scene 0 is being built.
        Scenes.SettingsAddress = SettingsServer.Start(Path.Combine(AppContext.BaseDirectory, "settings"));
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so runs of spaces between words are harmless and a line
            // of only spaces gives no words at all.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            // Exceptions thrown inside a script's method are caught and logged by Engine.Call, so
            // only host-side failures reach this catch, such as an unknown object, a bad number or
            // a bad key name.
            try { Run(words); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            // The seconds become whole frames by rounding, for example "wait 0.5" gives 0.5 /
            // (1/60) = 30 frames. InvariantCulture makes the dot the decimal point whatever the
            // machine's locale.
            case "wait": Engine.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); break;
            // The optional third word is the argument, and Engine.Call converts it to the method's
            // parameter type. A method that no script has only logs an error and does not throw.
            case "click": Named(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null); Engine.Frame(); break;
            // Parsing ignores case, so "key p" gives KeyCode.P. The key stays held only for that
            // one frame, because Frame clears the held set.
            case "key": Engine.Hold(Enum.Parse<KeyCode>(w[1], true)); Engine.Frame(); break;
            case "shoot": Scenes.Shoot(Named(w[1])); Engine.Frame(); break;
            // The second object's first Collider is passed, or null when it has none.
            case "touch": Named(w[1]).SendMessage("OnTriggerEnter", Named(w[2]).GetComponent<Collider>()); Engine.Frame(); break;
            case "show": Show(); break;
            case "prefs": foreach (var p in PlayerPrefs.All) Console.WriteLine("  " + p.Key + " = " + p.Value); break;
            default: Console.WriteLine("! unknown command, see the README"); break;
        }
    }

    /// <summary>
    /// Inactive objects and prefab templates are not found, and the ArgumentException this throws
    /// is printed by Main.
    /// </summary>
    static GameObject Named(string name) => Scenes.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void Show()
    {
        Console.WriteLine("  scene " + Application.loadedLevel + " " + Scenes.Names[Application.loadedLevel] + ", time " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
        foreach (var go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            string line = "  " + go.name;
            if (go.GetComponent<Text>() is Text text) line += ": " + text.text.Replace("\n", " / ");
            // The fill is listed only when it is not exactly 1, so full bars stay quiet.
            if (go.GetComponent<Image>() is Image image && image.fillAmount != 1) line += " [fill " + image.fillAmount + "]";
            if (go.GetComponent<Slider>() is Slider slider) line += " [value " + slider.value + "]";
            if (go.GetComponent<AudioSource>() is AudioSource audio && audio.mute) line += " [muted]";
            Console.WriteLine(line);
        }
    }
}
