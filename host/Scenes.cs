using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scenes Application.LoadLevel names, in code, the way the editor's scenes would hold them:
/// objects with their components, the child widgets their fields use, and prefabs held in fields.
/// Values a scene would hold (prices, hp, times, positions) are plain choices.
/// </summary>
public static partial class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "uiscene": UiScene(); break;
            case "loading": BattleScene(); break;
            default: Engine.Out("no scene named " + name); break;
        }
    }

    public static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        if (tag != null) g.tag = tag;
        return g;
    }

    /// <summary>A template held in a field: built like a scene object, then taken out of the scene.</summary>
    public static GameObject Prefab(string name, Action<GameObject> build)
    {
        GameObject g = Obj(name);
        build(g);
        return Engine.Prefab(g);
    }

    public static T Widget<T>(GameObject parent, string name) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel l = Widget<UILabel>(parent, name);
        l.text = text;
        return l;
    }

    /// <summary>A button: a child with a box collider and a UIButtonMessage sending functionName to target.</summary>
    public static GameObject Button(GameObject parent, string name, GameObject target, string functionName)
    {
        GameObject b = Obj(name, parent);
        b.AddComponent<BoxCollider>();
        UIButtonMessage m = b.AddComponent<UIButtonMessage>();
        m.target = target;
        m.functionName = functionName;
        return b;
    }

    static readonly MethodInfo addComponent = typeof(GameObject).GetMethod("AddComponent");

    /// <summary>Gives every empty public field of a component the child its type needs, named as the
    /// field: a widget or component on a child, a child GameObject or Transform, audio clips; arrays get
    /// `size` elements (sizes names other lengths), each named field + index. Listed fields are skipped.</summary>
    public static void Fill(Component c, int size = 2, Dictionary<string, int> sizes = null, params string[] skip)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (Array.IndexOf(skip, f.Name) >= 0 || f.DeclaringType.Assembly == typeof(GameObject).Assembly) continue;
            Type t = f.FieldType;
            object v = f.GetValue(c);
            if (t.IsArray && Makes(t.GetElementType()))
            {
                var a = v as Array;
                int n = sizes != null && sizes.TryGetValue(f.Name, out int s) ? s : (a != null && a.Length > 0 ? a.Length : size);
                if (a == null || a.Length != n) a = Array.CreateInstance(t.GetElementType(), n);
                for (int i = 0; i < n; i++)
                    if (a.GetValue(i) == null) a.SetValue(Make(c.gameObject, t.GetElementType(), f.Name + i), i);
                f.SetValue(c, a);
            }
            else if (Makes(t) && (v == null || (v is UnityEngine.Object o && o == null)))
                f.SetValue(c, Make(c.gameObject, t, f.Name));
        }
    }

    static bool Makes(Type t)
    {
        return t == typeof(GameObject) || t == typeof(AudioClip) || (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
    }

    static object Make(GameObject parent, Type t, string name)
    {
        if (t == typeof(AudioClip)) return new AudioClip { name = name };
        GameObject g = Obj(name, parent);
        if (t == typeof(GameObject)) return g;
        if (t == typeof(Transform)) return g.transform;
        return addComponent.MakeGenericMethod(t).Invoke(g, null);
    }

    public static void Under(GameObject parent, params GameObject[] children)
    {
        foreach (GameObject c in children) c.transform.parent = parent.transform;
    }

    /// <summary>Puts a widget under a new parent of the given name, with a box collider (a button's frame).</summary>
    public static GameObject Framed(Component widget, string frameName)
    {
        GameObject frame = Obj(frameName, widget.transform.parent.gameObject);
        frame.AddComponent<BoxCollider>();
        widget.transform.parent = frame.transform;
        return frame;
    }

    /// <summary>The menu scene: the camera, GameUI with its 25 screens, the music, and the services.</summary>
    static void UiScene()
    {
        GameObject cam = Obj("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>();

        GameObject ui = Obj("GameUI");
        ui.transform.position = new Vector3(0, 1000, 0);
        GUIControler gui = ui.AddComponent<GUIControler>();
        gui.GUIParent = Obj("Panel", ui).transform;
        gui.UICamera = Widget<Camera>(ui, "Camera");
        gui.GUIObjects = UiPrefabs(ui);

        GameObject music = Obj("GameAudioBg");
        GameMusicAudioContronler audio = music.AddComponent<GameMusicAudioContronler>();
        audio.BackGroundSource = music.AddComponent<AudioSource>();
        audio.IsGameUI = true;
        Fill(audio);

        Services();
    }

    static GameObject[] UiPrefabs(GameObject ui)
    {
        var p = new GameObject[25];
        MenuPrefabs(ui, p);
        ServicePrefabs(ui, p);
        return p;
    }

    /// <summary>"AdsManager": the platform services, in both scenes.</summary>
    static void Services()
    {
        GameObject ads = Obj("AdsManager");
        ads.AddComponent<MiPayControler>();
        ads.AddComponent<InitNetWork>();
        ads.AddComponent<AdunionIns>();
        ads.AddComponent<InitGlobalGame>();
    }
}
