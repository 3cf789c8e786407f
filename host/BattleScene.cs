using UnityEngine;

/// <summary>The battle scene ("loading"): the level of GUIControler.GameSelectLevel.</summary>
public static partial class Scenes
{
    static void BattleScene()
    {
        Engine.Out("the battle scene is not built yet");
    }
}
