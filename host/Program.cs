// The program that plays Unity's part: it registers the scenes and prefabs, loads the World, runs
// frames, and takes a player's commands from standard input, one a line:
//   call <Type>[#n] <Method> [args]   a button's click: a public method of the n-th active component
//                                      (of a hidden one when none is active); refused while the
//                                      component's own Button is hidden or not interactable
//   click <name>[#n]                   a player's click on the n-th Button of an object of that name
//   set <Type>[#n] <field> <value>    a player's change of a slider, toggle, selector or field
//   key <KeyCode> [seconds], mouse <button> [seconds]
//                                      pressed during the next frame, or held for that long
//   wait <seconds>                     runs frames
//   show <Type>[#n]                    prints each active Text under that component
//   quit
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Host
{
    static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--data");
        string data = at >= 0 && at + 1 < args.Length ? args[at + 1]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "squad-game");
        Start(data);
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            Execute(line, Console.Out);
        }
    }

    // A fresh start of the program with its saves in the data folder: the World is loaded and its first frame run.
    internal static void Start(string data)
    {
        Directory.CreateDirectory(data);
        Engine.Reset(data);
        Steamworks.SteamAPI.Reset();
        World.Register();
        SceneManager.LoadScene("World");
        Engine.Step();
        Engine.Step();
    }

    internal static void Execute(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            switch (words[0])
            {
                case "call": Call(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
                case "set": Set(Find(words[1]), words[2], string.Join(" ", words.Skip(3))); break;
                case "click": Clickable((Button)Find(words[1], true)).Click(); break;
                case "key": Input.Press(Enum.Parse<KeyCode>(words[1], true), Held(words)); break;
                case "mouse": Input.Press(KeyCode.Mouse0 + int.Parse(words[1]), Held(words)); break;
                case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
                case "show": Show(Find(words[1]), output); break;
                default: output.WriteLine("unknown command: " + words[0]); return;
            }
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            output.WriteLine(words[0] + ": " + e.Message);
        }
        catch (TargetInvocationException e)
        {
            Engine.LogException(e.InnerException);
        }
        Engine.Step();
    }

    internal static void Wait(float seconds)
    {
        for (int i = 0; i < Frames(seconds); i++) Engine.Step();
    }

    static int Frames(float seconds) { return Math.Max(1, (int)Math.Round(seconds / Engine.FixedStep)); }

    // The frames a key or button is held: one, or as many as the seconds after it take.
    static int Held(string[] words)
    {
        return words.Length > 2 ? Frames(float.Parse(words[2], CultureInfo.InvariantCulture)) : 1;
    }

    // "<Type>[#n]": the n-th (from 0) active component of that type, or of the hidden ones of the
    // loaded scene when none is active; with button, the n-th Button of an object of that name.
    internal static Component Find(string spec, bool button = false)
    {
        string[] parts = spec.Split('#');
        Func<Component, bool> match = button ? c => c is Button && c.name == parts[0] : TypeNamed(parts[0]).IsInstanceOfType;
        int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        Component[] found = Object.FindObjectsOfType<Component>().Where(match).ToArray();
        if (found.Length == 0) found = Object.FindObjectsOfType<Component>(true).Where(match).ToArray();
        if (n >= found.Length) throw new ArgumentException("no " + spec);
        return found[n];
    }

    // A player's click goes through the button: nothing happens while it is hidden or not interactable.
    static Button Clickable(Button button)
    {
        if (!button.Clickable) throw new ArgumentException(button.name + " is hidden or not interactable");
        return button;
    }

    static Type TypeNamed(string name)
    {
        foreach (Assembly a in new[] { typeof(Global).Assembly, typeof(Object).Assembly })
            foreach (Type t in a.GetTypes())
                if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
        throw new ArgumentException("no component type " + name);
    }

    static void Call(Component target, string method, string[] args)
    {
        if (target.GetComponent<Button>() is Button button) Clickable(button);
        MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(x => x.Name == method)
            .FirstOrDefault(x => x.GetParameters().Length == args.Length
                || (x.GetParameters().Length > 0 && x.GetParameters().Last().ParameterType.IsArray))
            ?? throw new ArgumentException(target.GetType().Name + " has no " + method + " taking " + args.Length + " arguments");
        ParameterInfo[] ps = m.GetParameters();
        var values = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            Type t = ps[i].ParameterType;
            if (t.IsArray && i == ps.Length - 1)
            {
                Array rest = Array.CreateInstance(t.GetElementType(), Math.Max(0, args.Length - i));
                for (int j = i; j < args.Length; j++) rest.SetValue(Convert(args[j], t.GetElementType()), j - i);
                values[i] = rest;
            }
            else values[i] = Convert(args[i], t);
        }
        object result = m.Invoke(target, values);
        if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
    }

    static void Set(Component target, string member, string value)
    {
        FieldInfo f = target.GetType().GetField(member, BindingFlags.Instance | BindingFlags.Public);
        if (f != null) { f.SetValue(target, Convert(value, f.FieldType)); return; }
        PropertyInfo p = target.GetType().GetProperty(member, BindingFlags.Instance | BindingFlags.Public)
            ?? throw new ArgumentException(target.GetType().Name + " has no " + member);
        p.SetValue(target, Convert(value, p.PropertyType));
    }

    // A component argument is found by its object's name among the active objects, one of exactly
    // that type first (a unit's Transform before a UI page's RectTransform of the same name).
    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text, true);
        if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
        {
            Component c = Object.FindObjectsOfType<Component>()
                .Where(x => x.name == text && (type == typeof(GameObject) || type.IsInstanceOfType(x)))
                .OrderBy(x => x.GetType() != type).FirstOrDefault()
                ?? throw new ArgumentException("no active " + type.Name + " named " + text);
            return type == typeof(GameObject) ? c.gameObject : c;
        }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // Prints the component's path and whether it is shown, then each active Text under it.
    static void Show(Component target, TextWriter output)
    {
        output.WriteLine(target.GetType().Name + " " + PathOf(target.transform, null) + (Shown(target.transform) ? " (shown)" : " (hidden)"));
        foreach (Text text in target.GetComponentsInChildren<Text>())
            output.WriteLine("  " + PathOf(text.transform, target.transform) + ": " + text.text);
    }

    internal static bool Shown(Transform t)
    {
        if (!t.gameObject.activeInHierarchy) return false;
        for (; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() is CanvasGroup g && g.alpha <= 0f) return false;
        return true;
    }

    static string PathOf(Transform t, Transform under)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null && p != under; p = p.parent) path = p.name + "/" + path;
        return path;
    }
}
