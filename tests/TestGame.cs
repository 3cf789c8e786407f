using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as a new run would: the game's static state as at start, its own PlayerPrefs
/// file, the stand-ins' output captured, then the host's menu scene.
/// </summary>
public static class TestGame
{
    static Dictionary<FieldInfo, object> initial;
    public static StringWriter Output = new StringWriter();

    /// <summary>A new run of the program on a new save file.</summary>
    public static void Start()
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        Restart();
    }

    /// <summary>A new run of the program on the same save file.</summary>
    public static void Restart()
    {
        ResetStatics();
        PlayerPrefs.Reload();
        Engine.Rng = new System.Random(1);
        Output = new StringWriter();
        Engine.Out = Output.WriteLine;
        Commands.Start();
    }

    public static void Do(params string[] lines)
    {
        foreach (string l in lines) Commands.Execute(l);
    }

    public static GameObject Find(string name) { return GameObject.Find(name); }

    public static string Show(string name = null) { return Commands.Show(name); }

    static IEnumerable<FieldInfo> StaticFields()
    {
        foreach (Type t in typeof(GUIControler).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) yield return f;
        }
    }

    static void ResetStatics()
    {
        if (initial == null)
        {
            initial = StaticFields().ToDictionary(f => f, f => Copy(f.GetValue(null)));
            return;
        }
        foreach (var pair in initial) pair.Key.SetValue(null, Copy(pair.Value));
    }

    static object Copy(object v) { return v is Array a ? a.Clone() : v; }
}
