// The player's commands, as the example reads them: what a tap, a key, the on-screen keyboard and
// the phone's connection do, how much time passes, and what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Every report, warning and screen listing goes to this writer; nothing is ever read back from
    /// it.
    /// </summary>
    readonly TextWriter output;
    /// <summary>
    /// Counts the EngineHost.Log entries that Show has already printed, so each Show prints only
    /// the entries added since the previous one.
    /// </summary>
    int logShown;

    public Player(TextWriter output) { this.output = output; }

    /// <summary>Runs one command; false once the game or the player has quit.</summary>
    public bool Run(string line)
    {
        // Separates the command word from the rest of the line, and the second piece keeps its
        // inner spaces: "tap GameMenu.Buy 3" gives "tap" and "GameMenu.Buy 3".
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped, and the session goes on.
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            case "tap":
                // The target ends at the first space and everything after it is the argument, so
                // an argument may contain spaces; with no argument, arg is null.
                string[] target = rest.Split(new[] { ' ' }, 2);
                Tap(target[0], target.Length > 1 ? target[1] : null);
                // Each input command is followed by one EngineHost.Step call, while net only
                // changes reachability and takes no step.
                EngineHost.Step();
                break;
            case "key":
                EngineHost.PressKey(rest);
                EngineHost.Step();
                break;
            case "type":
                // Takes everything after the first five characters of the left-trimmed line
                // instead of rest, so inner and trailing spaces survive: "type hi  there "
                // completes with "hi  there ", and a bare "type" completes with an empty string.
                if (!TouchScreenKeyboard.Complete(line.TrimStart().Length > 5 ? line.TrimStart().Substring(5) : string.Empty)) output.WriteLine("no keyboard is open");
                EngineHost.Step();
                break;
            case "net":
                // Only "off" disconnects; any other argument, and no argument at all, reports a
                // local-network connection.
                Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "wait":
                // The invariant culture makes "1.5" mean one and a half seconds whatever the
                // machine's locale is.
                EngineHost.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "show":
                Show();
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        // A quit requested by the game during this command also ends the session.
        return !EngineHost.QuitRequested;
    }

    /// <summary>The first object of that name, active or not.</summary>
    public static GameObject FindAny(string name)
    {
        // Passing true includes inactive objects, so hidden panels are found too; roots are
        // searched in order, and the first object whose name matches wins.
        return EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
    }

    /// <summary>What a button wired to Type.Method(arg) does, on the active component of that type
    /// (on the named object, for Object/Type.Method).</summary>
    void Tap(string target, string arg)
    {
        // For "Canvas/GameMenu.Open" this gives objectName "Canvas" and the pair GameMenu, Open;
        // without a slash LastIndexOf returns -1, and the whole target is read as type and method.
        string objectName = target.Contains('/') ? target.Substring(0, target.LastIndexOf('/')) : null;
        string[] typeAndMethod = target.Substring(target.LastIndexOf('/') + 1).Split('.');
        // Without the includeInactive flag only components on active objects are searched, so a
        // script under a hidden panel cannot be tapped.
        MonoBehaviour script = EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>())
            .FirstOrDefault(b => b.GetType().Name == typeAndMethod[0] && (objectName == null || b.gameObject.name == objectName));
        // GetMethods lists only public methods, and the first one with a matching name is used
        // whatever its parameters are.
        MethodInfo method = script == null ? null : script.GetType().GetMethods().FirstOrDefault(m => m.Name == typeAndMethod[1]);
        if (method == null)
        {
            output.WriteLine("nothing to tap: " + target);
            return;
        }
        // Every parameter receives the same argument string, converted separately for that
        // parameter's type.
        object[] args = method.GetParameters().Select(p => Argument(p, arg)).ToArray();
        EngineHost.Guard(() => method.Invoke(script, args));
    }

    /// <summary>
    /// With no argument a parameter takes its declared default, or null; otherwise int and bool
    /// parameters are parsed, GameObject parameters are looked up by name through FindAny, and any
    /// other type gets the raw string.
    /// </summary>
    static object Argument(ParameterInfo parameter, string arg)
    {
        if (arg == null) return parameter.HasDefaultValue ? parameter.DefaultValue : null;
        if (parameter.ParameterType == typeof(int)) return int.Parse(arg);
        if (parameter.ParameterType == typeof(bool)) return bool.Parse(arg);
        if (parameter.ParameterType == typeof(GameObject)) return FindAny(arg);
        return arg;
    }

    /// <summary>Prints the active texts, bars and widgets, what was drawn and played, and the log since the last show.</summary>
    public void Show()
    {
        output.WriteLine("== level " + Application.loadedLevel + ", screen " + Screen.width + "x" + Screen.height + ", time scale " + Time.timeScale + (AudioListener.pause ? ", muted" : string.Empty));
        // Only active objects are listed here, unlike FindAny, which also finds inactive ones.
        foreach (GameObject g in EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Select(t => t.gameObject))
        {
            string state = Describe(g);
            output.WriteLine("  " + g.name + (state.Length > 0 ? ": " + state : string.Empty));
        }
        foreach (string drawn in EngineHost.Drawn) output.WriteLine("  drawn " + drawn);
        foreach (string played in EngineHost.Played) output.WriteLine("  played: " + played);
        // Played is emptied after printing but Drawn is not, so drawn entries repeat on every
        // show.
        EngineHost.Played.Clear();
        foreach (string log in EngineHost.Log.Skip(logShown)) output.WriteLine("  log: " + log);
        logShown = EngineHost.Log.Count;
    }

    /// <summary>
    /// Builds a one-line summary from whichever of these components the object has; an object with
    /// none yields an empty string and is printed by name only.
    /// </summary>
    static string Describe(GameObject g)
    {
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        Scrollbar bar = g.GetComponent<Scrollbar>();
        Toggle toggle = g.GetComponent<Toggle>();
        Selectable selectable = g.GetComponent<Selectable>();
        string state = text != null ? "\"" + text.text + "\"" : string.Empty;
        // A fill of 1 or more is left out, so only partly filled images report it: a fill of 0.25
        // adds " fill 0.25".
        if (image != null && image.fillAmount < 1f) state += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        if (image != null && image.sprite != null) state += " sprite " + image.sprite.name;
        if (bar != null) state += " value " + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
        if (toggle != null) state += toggle.isOn ? " [x]" : " [ ]";
        if (selectable != null && !selectable.interactable) state += " (disabled)";
        // Any Shadow component on the object is reported as a highlight.
        if (g.GetComponent<Shadow>() != null) state += " (highlighted)";
        return state.Trim();
    }
}
