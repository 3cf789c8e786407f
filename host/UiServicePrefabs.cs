using System.Collections.Generic;
using UnityEngine;

/// <summary>The menu scene's service panels: tasks, daily login, charge, score, upload, gift, reward, small gift.</summary>
public static partial class Scenes
{
    static void ServicePrefabs(GameObject ui, GameObject[] p)
    {
        p[3] = Prefab("Task", g => Fill(g.AddComponent<GameTaskControler>()));
        p[15] = Prefab("Daily", g =>
        {
            GameDailyControler daily = g.AddComponent<GameDailyControler>();
            Fill(daily, 5);
            // The claim button's own sprite and colour tween; each day slot's Day, SelectBg and GetOK sprites.
            Widget<UISprite>(daily.ButtonGet.gameObject, "Background");
            daily.ButtonGet.gameObject.AddComponent<TweenColor>();
            foreach (GameObject slot in daily.ShowDailyObject)
                foreach (string name in new[] { "Day", "SelectBg", "GetOK" }) Widget<UISprite>(slot, name);
        });
        p[16] = Prefab("Charge", g => Fill(g.AddComponent<GameChargeControler>()));
        p[19] = Prefab("GameScore", g => Fill(g.AddComponent<GameScoreControler>()));
        p[20] = Prefab("Upload", g => Fill(g.AddComponent<UpdateScore>()));
        p[21] = Prefab("Gift", g => Fill(g.AddComponent<GameGiftControler>()));
        p[23] = Prefab("Reward", g => Fill(g.AddComponent<RewardControler>()));
        p[24] = Prefab("TinyGift", g => g.AddComponent<TinyGiftControler>());
    }
}
