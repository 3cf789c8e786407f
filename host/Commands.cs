/*
 * Drives the game's scripts headlessly: Start builds the menu scene through Engine, Run feeds each
 * non-blank input line to Execute, and Execute parses a verb and hands it to Frames, Send, Tap,
 * Drag, Show or Get. Time advances only in fixed 1/30 s frames, so each input first runs its
 * frames and then prints its result through Engine.Out. An exception from parsing or from game
 * code during those frames is printed as a bad command, and reading goes on.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Does Unity's part for the game's scripts: starts the menu scene, runs frames, and takes one command a
/// line, as a player's taps would (see README). Each command is echoed, then what it printed.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One simulated frame. For example, "run 2" gives 2 / (1/30) = 60 frames.
    /// </summary>
    public const float Frame = 1f / 30f;

    /// <summary>Starts the program: the menu scene, as the game's first scene.</summary>
    public static void Start()
    {
        // Engine gets Scenes.Build as its scene builder before the first load, and the quit flag
        // is cleared so that Run and Frames start out able to proceed.
        Engine.SceneBuilder = Scenes.Build;
        Engine.QuitRequested = false;
        Engine.Load(() => Scenes.Build("uiscene"));
    }

    public static void Run(TextReader input)
    {
        string line;
        // Reading stops at the end of input, when the game sets QuitRequested, or when Execute
        // sees "quit".
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            // Blank lines are skipped without being echoed.
            if (line.Trim().Length == 0) continue;
            Engine.Out("> " + line);
            if (!Execute(line)) break;
        }
    }

    public static void Frames(int n)
    {
        // The loop stops early if the game asks to quit partway through.
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame(Frame);
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Execute(string line)
    {
        // The line splits into at most three words: the verb, the first argument, and the rest.
        // For example, "send Panel Foo 3" keeps "Foo 3" together for Send to split again. A
        // missing word throws here or below and is printed as a bad command.
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w[0])
            {
                case "quit": return false;
                case "run":
                    // Seconds are rounded to whole frames. For example, "run 0.5" gives 15 frames.
                    Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) / Frame));
                    Engine.Out("ran " + w[1] + " s");
                    break;
                case "send": Send(w[1], w[2].Split(' ', 2)); break;
                case "tap": Tap(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "drag": Drag(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "key":
                    // The key is parsed by its KeyCode name, and one frame runs so the press is
                    // read.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
                    Frames(1);
                    Engine.Out("key " + w[1]);
                    break;
                // Everything after "show " is kept whole, so an object name may contain spaces.
                case "show": Engine.Out(Show(w.Length > 1 ? line.Trim().Substring(5) : null)); break;
                case "get":
                    string rest = line.Trim().Substring(4).Trim();
                    // The last space separates the object name, which may contain spaces, from
                    // Type.member. For example, "get Main Camera GameOver.GamePassStype" gives
                    // ["Main Camera", "GameOver.GamePassStype"], and a single word asks for a
                    // static member.
                    int cut = rest.LastIndexOf(' ');
                    Engine.Out(Get(cut < 0 ? new[] { rest } : new[] { rest.Substring(0, cut).Trim(), rest.Substring(cut + 1) }));
                    break;
                default: Engine.Out("unknown command " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // Any exception, including one thrown by game code while frames run, is reported here,
            // and Run keeps reading.
            Engine.Out("bad command: " + e.Message);
        }
        return true;
    }

    /// <summary>The platform's answers (stubs/Leaderboard.cs): no button sends them.</summary>
    static readonly string[] PlatformAnswers = { "finishPri", "finishUpdate", "finishInputName", "finishShare", "IsCloseScore" };

    /// <summary>SendMessage to the active object of that name, as an NGUI button does, then one frame.</summary>
    public static void Send(string objectName, string[] methodAndArg)
    {
        if (PlatformAnswers.Contains(methodAndArg[0])) { Engine.Out(methodAndArg[0] + " is the platform's answer, not a button: refused"); return; }
        // A click reaches the scene inside a frame, after the Starts of what it may reach.
        while (Engine.StartPending()) { }
        GameObject g = GameObject.Find(objectName);
        if (g == null) { Engine.Out("no active object " + objectName); return; }
        string method = methodAndArg[0];
        object arg = null;
        if (methodAndArg.Length > 1)
        {
            // The argument's type is taken from the first one-parameter method of that name,
            // public or not, on any of the object's components. If no such method exists, the
            // argument goes as a string.
            ParameterInfo p = g.GetComponents<Component>()
                .SelectMany(c => c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(m => m.Name == method && m.GetParameters().Length == 1).Select(m => m.GetParameters()[0]).FirstOrDefault();
            arg = Convert(methodAndArg[1], p == null ? typeof(string) : p.ParameterType);
        }
        g.SendMessage(method, arg);
        // One frame runs so the message's effects show before the echo.
        Frames(1);
        Engine.Out("sent " + method + " to " + objectName);
    }

    static object Convert(string s, Type t)
    {
        // A GameObject parameter is resolved by active object name. The throw surfaces as a bad
        // command.
        if (t == typeof(GameObject)) return GameObject.Find(s) ?? throw new ArgumentException("no active object " + s);
        if (t == typeof(string) || t == typeof(object)) return s;
        // Numbers parse in invariant culture, so "1.5" means one and a half whatever the locale.
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    static Touch T(TouchPhase phase, float x, float y) { return new Touch { phase = phase, position = new Vector2(x, y) }; }

    /// <summary>A touch that begins and ends at a screen point.</summary>
    public static void Tap(float x, float y)
    {
        Input.QueueTouches(T(TouchPhase.Began, x, y));
        Input.QueueTouches(T(TouchPhase.Ended, x, y));
        Frames(2);
        Engine.Out("tapped " + x + " " + y);
    }

    /// <summary>A touch that moves from x1 to x2 at mid height over a few frames.</summary>
    public static void Drag(float x1, float x2)
    {
        float y = Screen.height / 2f;
        Input.QueueTouches(T(TouchPhase.Began, x1, y));
        // The drag queues six phases: Began, then moves at each quarter of the way, then Ended.
        // For example, a drag from 100 to 500 moves through 200, 300, 400 and 500.
        for (int i = 1; i <= 4; i++) Input.QueueTouches(T(TouchPhase.Moved, x1 + (x2 - x1) * i / 4f, y));
        Input.QueueTouches(T(TouchPhase.Ended, x2, y));
        Frames(6);
        Engine.Out("dragged " + x1 + " to " + x2);
    }

    /// <summary>The active objects (or one subtree) with their label texts and sprite names.</summary>
    public static string Show(string objectName)
    {
        var sb = new StringBuilder();
        if (objectName != null)
        {
            GameObject g = GameObject.Find(objectName);
            if (g == null) return "no active object " + objectName;
            Tree(g, 0, sb);
        }
        else
            foreach (GameObject g in Engine.SceneObjects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToArray())
                Tree(g, 0, sb);
        return sb.ToString().TrimEnd();
    }

    static void Tree(GameObject g, int depth, StringBuilder sb)
    {
        // An inactive object hides its whole subtree.
        if (!g.activeInHierarchy) return;
        sb.Append(' ', depth * 2).Append(g.name);
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is UILabel l) sb.Append(" label=\"").Append(l.text).Append('"');
            else if (c is UISprite s) sb.Append(" sprite=").Append(s.spriteName);
            else if (c is MonoBehaviour && !(c is UIWidget)) sb.Append(" [").Append(c.GetType().Name).Append(']');
        }
        sb.AppendLine();
        foreach (Transform t in g.transform) Tree(t.gameObject, depth + 1, sb);
    }

    /// <summary>`Type.member` (static) or `object Component.member`.</summary>
    public static string Get(string[] w)
    {
        object target = null;
        Type type;
        string spec = w[w.Length - 1];
        int dot = spec.LastIndexOf('.');
        // A spec without a dot gives dot = -1, and Substring throws, which prints as a bad
        // command.
        string typeName = spec.Substring(0, dot), member = spec.Substring(dot + 1);
        // The type is looked up in the game's assembly first, then as a UnityEngine type, then by
        // the bare name in Unity's assembly.
        type = typeof(GUIControler).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName)
            ?? typeof(GameObject).Assembly.GetType(typeName);
        if (type == null) return "no type " + typeName;
        if (w.Length > 1)
        {
            GameObject g = GameObject.Find(w[0]);
            if (g == null) return "no active object " + w[0];
            // The first component that is an instance of the type is read, so a base type matches
            // its subclasses.
            target = g.GetComponents<Component>().FirstOrDefault(c => type.IsInstanceOfType(c));
            if (target == null) return "no " + typeName + " on " + w[0];
        }
        const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        FieldInfo f = type.GetField(member, any);
        // A field is preferred over a property of the same name.
        PropertyInfo p = f == null ? type.GetProperty(member, any) : null;
        if (f == null && p == null) return "no member " + member;
        // With no object given, target stays null. That reads a static member, and an instance
        // member then throws.
        object v = f != null ? f.GetValue(target) : p.GetValue(target);
        return spec + " = " + Format(v);
    }

    static string Format(object v)
    {
        // A 2-D array prints rows joined by " | " and cells joined by commas. For example,
        // {{1,2},{3,4}} prints "1,2 | 3,4".
        if (v is Array a && a.Rank == 2)
        {
            var rows = Enumerable.Range(0, a.GetLength(0)).Select(i => string.Join(",", Enumerable.Range(0, a.GetLength(1)).Select(j => Format(a.GetValue(i, j)))));
            return string.Join(" | ", rows);
        }
        // Other collections are flattened recursively. A string is not treated as a collection, so
        // it prints whole.
        if (v is IEnumerable e && !(v is string)) return string.Join(",", e.Cast<object>().Select(Format));
        // Floats keep at most two decimals. For example, 0.3333 prints "0.33" and 2.0 prints "2".
        if (v is float fl) return fl.ToString("0.##", CultureInfo.InvariantCulture);
        return v == null ? "null" : v.ToString();
    }
}
