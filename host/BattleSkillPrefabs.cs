using UnityEngine;

/// <summary>The battle's skill panels, skill and item effects, towers and world effects.</summary>
public static partial class Scenes
{
}
