using System.Collections.Generic;
using UnityEngine;

/// <summary>The menu scene's service panels: tasks, daily login, charge, score, upload, gift, reward, small gift.</summary>
public static partial class Scenes
{
    static void ServicePrefabs(GameObject ui, GameObject[] p)
    {
        p[3] = Prefab("Task", g => Fill(g.AddComponent<GameTaskControler>()));
        p[15] = Prefab("Daily", g => Fill(g.AddComponent<GameDailyControler>(), 5));
        p[16] = Prefab("Charge", g => Fill(g.AddComponent<GameChargeControler>()));
        p[19] = Prefab("GameScore", g => Fill(g.AddComponent<GameScoreControler>()));
        p[20] = Prefab("Upload", g => Fill(g.AddComponent<UpdateScore>()));
        p[21] = Prefab("Gift", g => Fill(g.AddComponent<GameGiftControler>()));
        p[23] = Prefab("Reward", g => Fill(g.AddComponent<RewardControler>()));
        p[24] = Prefab("TinyGift", g => g.AddComponent<TinyGiftControler>());
    }
}
