using System.Collections.Generic;
using UnityEngine;

/// <summary>The menu scene's screens: main menu, dialogs, map select, level maps, shop, ready screen.</summary>
public static partial class Scenes
{
    static void MenuPrefabs(GameObject ui, GameObject[] p)
    {
        p[0] = Prefab("Main_menu", g =>
        {
            GameMainMeun menu = g.AddComponent<GameMainMeun>();
            Fill(menu, 3);
            Under(menu.MainStart, Framed(menu.UIButtonStart, "ButtonStart"), Framed(menu.UIButtonNetWork, "ButtonNetWork"), menu.UIButtonShop.gameObject);
            Under(menu.MainSave, menu.NewSaveButton1, menu.NewSaveButton2, menu.NewSaveButton3, menu.SaveButton1, menu.SaveButton2,
                menu.SaveButton3, menu.DelectButton1, menu.DelectButton2, menu.DelectButton3, menu.UIButtonBack.gameObject);
            Under(menu.NewSaveButton1, menu.UIButtonNewGame[0].gameObject);
            Under(menu.NewSaveButton2, menu.UIButtonNewGame[1].gameObject);
            Under(menu.NewSaveButton3, menu.UIButtonNewGame[2].gameObject);
            Under(menu.SaveButton1, menu.SaveButton1Golds.gameObject, menu.SaveButton1BigLevel.gameObject, menu.SaveButton1Level.gameObject);
            Under(menu.SaveButton2, menu.SaveButton2Golds.gameObject, menu.SaveButton2BigLevel.gameObject, menu.SaveButton2Level.gameObject);
            Under(menu.SaveButton3, menu.SaveButton3Golds.gameObject, menu.SaveButton3BigLevel.gameObject, menu.SaveButton3Level.gameObject);
            Fill(g.AddComponent<GameBgMusic>());
        });
        p[1] = Prefab("SureDialog", g => Dialog(g));
        p[2] = Prefab("Map_select", g => Fill(g.AddComponent<uiMapSelect>()));
        for (int i = 0; i < 3; i++)
            p[4 + i] = Prefab("BigMap" + (i + 1), g => g.AddComponent<BigMapControler>());
        p[7] = Prefab("NetWorkPlay", g => { });
        for (int i = 0; i < 4; i++)
            p[8 + i] = Prefab("Dialog" + (i + 1), g => Dialog(g));
        p[12] = Prefab("ShowBlack", g => { });
        p[13] = Prefab("Shop", g => Fill(g.AddComponent<GameShopControler>()));
        p[14] = Prefab("DeleteDialog", g => Dialog(g));
        p[17] = Prefab("Help", g => { });
        p[18] = Prefab("Ready", g => Fill(g.AddComponent<ReadyControler>(), 5));
        p[22] = Prefab("Achievement", g => { });
    }

    /// <summary>A confirm dialog: its text label.</summary>
    static DialogText Dialog(GameObject g)
    {
        DialogText d = g.AddComponent<DialogText>();
        d.textlabel = Label(g, "Text");
        return d;
    }
}
