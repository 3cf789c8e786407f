using UnityEngine;

/// <summary>The object a running tutorial script works on.</summary>
public static class ScriptObject
{
    public static GameObject MoveObject;
}
