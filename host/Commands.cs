// The host's typed input: one command a line, run against the live scene (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>Frames run after each command so things settle.</summary>
    public static int SettleFrames = 3;

    public const string Help =
        "commands: call Type.Method [args] | button <path> [index] | click | tap x y | type <path> <text> | slide <path> <value>\n" +
        "          wait <seconds> | pause on|off | scene <Name> | show | quit";

    /// <summary>Runs one command line, writing what happened to output. Returns false for quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return true;
        output.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "quit": case "exit": return false;
                case "call": Call(rest, output); break;
                case "button": PressButton(rest, output); break;
                case "click":
                    // at the screen's centre (the camera), where a tap moves nothing on the map
                    var cam = Camera.main;
                    Engine.MouseDown(cam != null ? cam.transform.position : Vector3.zero); Engine.Frame();
                    Engine.MouseUp(); Engine.Frame();
                    break;
                case "tap":
                    Engine.MouseDown(new Vector3(Num(words[1]), Num(words[2]), 0)); Engine.Frame();
                    Engine.MouseUp(); Engine.Frame();
                    break;
                case "type":
                    {
                        int sp = rest.IndexOf(' ');
                        string path = sp < 0 ? rest : rest.Substring(0, sp);
                        string text = sp < 0 ? "" : rest.Substring(sp + 1);
                        var go = FindObject(path) ?? throw new ArgumentException("no object " + path);
                        var field = Has<InputField>(go) ?? throw new ArgumentException(path + " has no InputField");
                        field.text = text;
                        break;
                    }
                case "slide":
                    {
                        var go = FindObject(words[1]) ?? throw new ArgumentException("no object " + words[1]);
                        var slider = Has<Slider>(go) ?? throw new ArgumentException(words[1] + " has no Slider");
                        slider.value = Num(words[2]);
                        break;
                    }
                case "wait": Engine.Run(Num(words[1])); break;
                case "pause": Engine.Pause(words[1] == "on"); break;
                case "scene": Engine.LoadScene(words[1]); break;
                case "show": Show(output); return true;
                case "help": output.WriteLine(Help); return true;
                default: output.WriteLine("unknown command; " + Help); return true;
            }
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + Describe(e));
        }
        try
        {
            for (int i = 0; i < SettleFrames; i++) Engine.Frame();
        }
        catch (Exception e)
        {
            output.WriteLine("error: " + Describe(e));
        }
        return true;
    }

    static string Describe(Exception e)
    {
        while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
        string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
        return e.GetType().Name + ": " + e.Message + (at != null ? " (" + at + ")" : "");
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // ---- finding live objects ----

    /// <summary>Every live object, depth first from the roots (inactive ones included).</summary>
    public static IEnumerable<GameObject> AllObjects()
    {
        foreach (var root in Engine.Roots.ToList())
            foreach (var go in Walk(root)) yield return go;
    }

    static IEnumerable<GameObject> Walk(GameObject go)
    {
        yield return go;
        foreach (Transform child in go.transform)
            foreach (var g in Walk(child.gameObject)) yield return g;
    }

    /// <summary>A component the object really has (GetComponent would add a missing one).</summary>
    public static T Has<T>(GameObject go) where T : class { return go.GetComponents<T>().FirstOrDefault(); }

    static string PathOf(GameObject go)
    {
        string p = go.name;
        for (var t = go.transform.parent; t != null; t = t.parent) p = t.gameObject.name + "/" + p;
        return p;
    }

    /// <summary>An object by full path ("Canvas/Panel/Button"), path suffix or name; active ones first.</summary>
    public static GameObject FindObject(string path)
    {
        var matches = AllObjects().Where(g => Matches(g, path)).ToList();
        return matches.FirstOrDefault(g => g.activeInHierarchy) ?? matches.FirstOrDefault();
    }

    static bool Matches(GameObject g, string path) { string p = PathOf(g); return p == path || p.EndsWith("/" + path); }

    static Type FindType(string name)
    {
        foreach (var asm in new[] { typeof(TitleMaster).Assembly, typeof(GameObject).Assembly, typeof(Button).Assembly }.Distinct())
        {
            var t = asm.GetTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
            if (t != null) return t;
        }
        throw new ArgumentException("no type " + name);
    }

    /// <summary>The live component of a type: an active one if any, else an inactive one (panels open themselves).</summary>
    static object FindTarget(Type type)
    {
        var found = AllObjects().Select(g => g.GetComponents(type).FirstOrDefault())
                                .Where(c => c != null).ToList();
        return found.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? found.FirstOrDefault()
            ?? throw new ArgumentException("no live " + type.Name);
    }

    // ---- call Type.Method args ----

    static void Call(string rest, TextWriter output)
    {
        var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int dot = words[0].LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("use call Type.Method [args]");
        var type = FindType(words[0].Substring(0, dot));
        string methodName = words[0].Substring(dot + 1);
        var args = words.Skip(1).ToArray();
        // only what a scene's button could press: a public method of a live component
        if (!typeof(Component).IsAssignableFrom(type)) throw new ArgumentException(type.Name + " is not a component");
        var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                         .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
                     ?? throw new ArgumentException("no public method " + type.Name + "." + methodName + " with " + args.Length + " argument(s)");
        object target = FindTarget(type);
        var ps = method.GetParameters();
        var values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++) values[i] = Parse(args[i], ps[i].ParameterType, method);
        object result = method.Invoke(target, values);
        if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
        else if (method.ReturnType != typeof(void)) output.WriteLine("= " + result);
    }

    static object Parse(string s, Type t, MethodInfo method)
    {
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(int) && !int.TryParse(s, out _))
        {
            // a handler tagged [EnumAction(typeof(E))] takes the enum's value as int: accept the name
            var attr = method.GetCustomAttributes(false).FirstOrDefault(a => a.GetType().Name == "EnumActionAttribute");
            var enumType = attr?.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                               .Select(f => f.GetValue(attr)).OfType<Type>().FirstOrDefault();
            if (enumType != null) return (int)Enum.Parse(enumType, s);
        }
        if (t == typeof(string)) return s;
        if (t == typeof(bool)) return s == "true" || s == "on" || s == "1";
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // ---- button <path> [index] ----

    static void PressButton(string rest, TextWriter output)
    {
        // an index picks one of several shown objects of that path (a list's rows, from 0)
        var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string path = rest;
        GameObject go;
        if (words.Length == 2 && int.TryParse(words[1], out int index))
        {
            path = words[0];
            go = AllObjects().Where(g => g.activeInHierarchy && Matches(g, path)).ElementAtOrDefault(index)
                 ?? throw new ArgumentException("no shown object " + path + " " + index);
        }
        else go = FindObject(path) ?? throw new ArgumentException("no object " + path);
        var button = Has<Button>(go) ?? throw new ArgumentException(path + " has no Button");
        if (!go.activeInHierarchy) { output.WriteLine(path + " is not shown"); return; }
        if (!button.interactable) { output.WriteLine(path + " cannot be pressed now"); return; }
        button.onClick.Invoke();
    }

    // ---- show ----

    /// <summary>The screen: open windows with their sentence, then per root the shown texts, inputs and buttons.</summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (var root in Engine.Roots.ToList())
        {
            if (!root.activeInHierarchy) continue;
            var lines = new List<string>();
            foreach (var go in Walk(root))
            {
                if (!go.activeInHierarchy) continue;
                var window = Has<TextController>(go);
                if (window != null)
                {
                    string who = ((Text)Scenes.Get(window, "nameText"))?.text;
                    var bg = (Image)Scenes.Get(window, "nameBG");
                    string said = ((Text)Scenes.Get(window, "uiText"))?.text;
                    lines.Add("  [window] " + (bg != null && bg.gameObject.activeInHierarchy ? who + ": " : "") + Flat(said));
                    continue;
                }
                if (go.GetComponentInParent<TextController>() != null) { AddButton(go, lines); continue; }
                var input = Has<InputField>(go);
                if (input != null) lines.Add("  [input] " + PathOf(go) + " = \"" + input.text + "\"");
                var slider = Has<Slider>(go);
                if (slider != null) lines.Add("  [slider] " + PathOf(go) + " = " + slider.value.ToString(CultureInfo.InvariantCulture));
                var text = Has<Text>(go);
                if (root.CompareTag("Hero") && go == root)
                    lines.Add("  [hero] at " + go.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture) + ", " + go.transform.position.y.ToString("0.0", CultureInfo.InvariantCulture));
                if (text != null && !string.IsNullOrEmpty(text.text) && input == null && go.GetComponentInParent<InputField>() == null && go.GetComponentInParent<Button>() == null)
                    lines.Add("  " + go.name + ": " + Flat(text.text));
                var tmp = Has<TMPro.TMP_Text>(go);   // the popups' and cut-ins' letters
                if (tmp != null && !string.IsNullOrEmpty(tmp.text) && go.GetComponentInParent<Button>() == null)
                    lines.Add("  " + go.name + ": " + Flat(tmp.text));
                AddButton(go, lines);
            }
            if (lines.Count > 0)
            {
                output.WriteLine(root.name + ":");
                foreach (var l in lines) output.WriteLine(l);
            }
        }
    }

    static void AddButton(GameObject go, List<string> lines)
    {
        var b = Has<Button>(go);
        if (b == null) return;
        var label = go.GetComponentsInChildren<Text>().FirstOrDefault(t => !string.IsNullOrEmpty(t.text));
        // the button's other shown texts follow the label (a list entry's kind, a mark)
        var more = go.GetComponentsInChildren<Text>().Where(t => t != label && t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)).Select(t => Flat(t.text));
        lines.Add("  [button" + (b.interactable ? "" : ", off") + "] " + PathOf(go) + (label != null ? " \"" + Flat(label.text) + "\"" : "") + string.Concat(more.Select(t => " " + t)));
    }

    static string Flat(string s) { return (s ?? "").Replace("\n", " / "); }
}
