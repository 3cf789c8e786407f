using UnityEngine;

/// <summary>The battle scene ("loading"): the level of GUIControler.GameSelectLevel.</summary>
public static partial class Scenes
{
    static void BattleScene()
    {
        Engine.Out("the battle scene is not built yet");
        BattleSkills();
    }

    /// <summary>The skills, items, towers and world effects of the battle (BattleSkillPrefabs.cs):
    /// called last, it finds the scene's objects by name and fills their skill and effect prefabs.</summary>
    static partial void BattleSkills();
}
