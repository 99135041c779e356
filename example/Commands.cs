// The start's commands: click, call, key, axis, wait, show and prefs (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns one line of text into an action on the running scene and returns any reply text; click and
/// call act only on objects active in the hierarchy, while show also finds inactive ones.
/// </summary>
public static class Commands
{
    /// <summary>Runs one command line and returns what it prints besides the game's own log.</summary>
    public static string Run(string line)
    {
        // The split has a limit of two, so the first word is the command and everything after it
        // stays together as its argument; for example "axis Mouse X 0.5" gives "axis" and "Mouse X
        // 0.5". A blank line yields no words and falls to the empty case, which prints nothing.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "": return "";
            case "click":
                // When several active objects share the name, the first one in Host.Objects is
                // clicked.
                GameObject target = Host.Objects.FirstOrDefault(o => o.name == rest && o.activeInHierarchy);
                if (target == null) return "no active object " + rest;
                Host.Click(target);
                // One frame is advanced after the click, so the next command sees the state after
                // that frame.
                Host.RunFrames(1);
                return "";
            case "call": return Call(rest);
            case "key":
                // The argument must be an exact KeyCode member name such as Escape; any other text
                // makes Enum.Parse throw.
                Host.PressKey(Enum.Parse<KeyCode>(rest));
                return "";
            case "axis":
                // The last space separates the axis name from the value, so names may contain
                // spaces: "Mouse X 0.5" gives name "Mouse X" and value 0.5. An argument with no
                // space gives -1 here, and Substring then throws.
                int cut = rest.LastIndexOf(' ');
                Host.SetAxis(rest.Substring(0, cut), float.Parse(rest.Substring(cut + 1), CultureInfo.InvariantCulture));
                return "";
            case "wait":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale
                // is.
                Host.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture));
                return "";
            case "show": return rest.Length == 0 ? ShowScene() : ShowObject(rest);
            case "prefs": return Host.Prefs;
            default: return "unknown command " + words[0];
        }
    }

    // call OBJECT.Method [arg]: on the active object named OBJECT, or the first active component of
    // type OBJECT.
    static string Call(string text)
    {
        // The lazy first group keeps growing until the rest of the line fits, so the method is the
        // word after a dot that is followed only by whitespace plus an argument, or by the end of
        // the line. For "Canvas.OpenPopup 3" the name is "Canvas", the method is "OpenPopup" and
        // the argument is "3". For "a.b.C" the name is "a.b".
        Match m = Regex.Match(text, @"^(.*?)\.(\w+)(?:\s+(.*))?$");
        if (!m.Success) return "call OBJECT.Method [arg]";
        string name = m.Groups[1].Value, method = m.Groups[2].Value;
        // The argument stays a string, or null when none is given.
        object arg = m.Groups[3].Success ? m.Groups[3].Value : null;
        GameObject go = Host.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        // If an active object has this name, every component on it that has a method of that name
        // is called. Otherwise the name is read as a component type name, and only the first such
        // component among active objects is taken, without checking the method.
        Component[] targets = go != null
            ? go.GetComponents<Component>().Where(c => HasMethod(c, method)).ToArray()
            : Host.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Component>()).Where(c => c.GetType().Name == name).Take(1).ToArray();
        if (targets.Length == 0) return "nothing to call for " + text;
        // This runs only when there is at least one target, and before any of the calls.
        Host.StartPending();
        var output = new StringBuilder();
        foreach (Component c in targets)
        {
            object result = Host.Call(c, method, arg);
            // Non-null results are joined with no separator, so results "3" and "4" print as "34".
            if (result != null) output.Append(result);
        }
        Host.RunFrames(1);
        return output.ToString();
    }

    static bool HasMethod(Component c, string method)
    {
        // Only the method name is compared, so any overload, parameter list or visibility counts
        // as a match.
        return c.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).Any(mi => mi.Name == method);
    }

    static string ShowScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        var text = new StringBuilder("scene " + scene.name + " (" + scene.buildIndex + ")");
        foreach (GameObject go in Host.Objects.Where(o => o.activeInHierarchy && o.transform.parent == null)) ShowTree(go.transform, 0, text);
        return text.ToString();
    }

    static void ShowTree(Transform t, int depth, StringBuilder text)
    {
        // Indentation is two spaces per level, so a grandchild at depth 2 gets four spaces.
        text.Append("\n" + new string(' ', depth * 2) + t.name + Displays(t.gameObject));
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) ShowTree(child, depth + 1, text);
    }

    static string ShowObject(string name)
    {
        // Unlike click and call, this also finds inactive objects and marks them "(inactive)".
        GameObject go = Host.Objects.FirstOrDefault(o => o.name == name);
        if (go == null) return "no object " + name;
        return go.name + (go.activeInHierarchy ? "" : " (inactive)") + Displays(go) + "\n  position " + go.transform.position
            + " rotation " + go.transform.eulerAngles + "\n  components " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name));
    }

    // What an object shows: its text, fill, slider value and button state.
    static string Displays(GameObject go)
    {
        var text = new StringBuilder();
        Text label = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Slider slider = go.GetComponent<Slider>();
        Button button = go.GetComponent<Button>();
        if (label != null) text.Append(" \"" + label.text + "\"");
        // Fill is shown only when it is below 1. For example, 0.5 prints as " fill 0.50".
        if (image != null && image.fillAmount < 1f) text.Append(" fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        if (image != null && image.sprite != null) text.Append(" sprite " + image.sprite.name);
        if (slider != null) text.Append(" value " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        if (button != null) text.Append(button.interactable ? " [button]" : " [button, not interactable]");
        return text.ToString();
    }
}
