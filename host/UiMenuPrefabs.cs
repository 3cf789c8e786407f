/*
 * Builds the menu scene's screens as prefabs into their slots of the 25-element array GUIControler
 * receives; ServicePrefabs fills slots 3, 15, 16, 19-21, 23 and 24. Prefab calls each builder at
 * once, then takes the finished object out of the scene. Fill runs first and creates children for
 * empty component fields, because the later steps read those fields. Framed and Under then regroup
 * the children, and clicks are wired with Click (on existing objects) or Button (on new children).
 */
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
            // Size 3 gives each array field three children, so UIButtonNewGame[0..2] exist for the
            // three new-game slots below.
            Fill(menu, 3);
            // Each widget is moved under a new frame with a box collider; the frames, not the
            // widgets, get the click handlers later.
            GameObject start = Framed(menu.UIButtonStart, "ButtonStart"), network = Framed(menu.UIButtonNetWork, "ButtonNetWork");
            Under(menu.MainStart, start, network, menu.UIButtonShop.gameObject);
            // Groups the save screen's slots, delete buttons and back button under MainSave, since
            // Fill created them all directly under the menu.
            Under(menu.MainSave, menu.NewSaveButton1, menu.NewSaveButton2, menu.NewSaveButton3, menu.SaveButton1, menu.SaveButton2,
                menu.SaveButton3, menu.DelectButton1, menu.DelectButton2, menu.DelectButton3, menu.UIButtonBack.gameObject);
            Under(menu.NewSaveButton1, menu.UIButtonNewGame[0].gameObject);
            Under(menu.NewSaveButton2, menu.UIButtonNewGame[1].gameObject);
            Under(menu.NewSaveButton3, menu.UIButtonNewGame[2].gameObject);
            Under(menu.SaveButton1, menu.SaveButton1Golds.gameObject, menu.SaveButton1BigLevel.gameObject, menu.SaveButton1Level.gameObject);
            Under(menu.SaveButton2, menu.SaveButton2Golds.gameObject, menu.SaveButton2BigLevel.gameObject, menu.SaveButton2Level.gameObject);
            Under(menu.SaveButton3, menu.SaveButton3Golds.gameObject, menu.SaveButton3BigLevel.gameObject, menu.SaveButton3Level.gameObject);
            GameBgMusic music = g.AddComponent<GameBgMusic>();
            Fill(music);
            Click(start, g, "StartGame");
            Click(network, ui, "StartNetWork");
            Click(menu.UIButtonShop.gameObject, ui, "Game_Shop");
            Click(menu.UIButtonBack.gameObject, g, "GameBack");
            GameObject[] slots = { menu.NewSaveButton1, menu.NewSaveButton2, menu.NewSaveButton3, menu.SaveButton1, menu.SaveButton2, menu.SaveButton3 };
            // New and saved slot n both send StartGameN to GameUI: i = 4 is SaveButton2, and 4 % 3
            // + 1 gives StartGame2.
            for (int i = 0; i < 6; i++) Click(slots[i], ui, "StartGame" + (i % 3 + 1));
            Click(menu.DelectButton1, g, "SaveDelete1");
            Click(menu.DelectButton2, g, "SaveDelete2");
            Click(menu.DelectButton3, g, "SaveDelete3");
            // GameMusic, GameEffect and GameMap are the children Fill(music) made above.
            Click(music.GameMusic.gameObject, g, "MusicControl");
            Click(music.GameEffect.gameObject, g, "SoundControl");
            Click(music.GameMap.gameObject, g, "MapControl");
        });
        p[1] = Prefab("SureDialog", g => Dialog(g));
        p[2] = Prefab("Map_select", g =>
        {
            uiMapSelect map = g.AddComponent<uiMapSelect>();
            Fill(map);
            UIAnimationLockButton[] chapters = { map.uibutton1, map.uibutton2, map.uibutton3 };
            for (int i = 0; i < 3; i++)
            {
                Fill(chapters[i]);
                // For chapter i = 0 this yields NewGame1, a frame named Chapter1 and the message
                // UIButton1Click to the map screen.
                chapters[i].functionName = "NewGame" + (i + 1);
                Click(Framed(chapters[i], "Chapter" + (i + 1)), g, "UIButton" + (i + 1) + "Click");
            }
            Click(map.ShopButton.gameObject, ui, "Game_Shop");
            Button(g, "Back", ui, "MapBack");
        });
        for (int i = 0; i < 3; i++)
        {
            // Each builder reads its own copy of the chapter index, 0 to 2, which selects the
            // chests for BigMap1..3.
            int chapter = i;
            p[4 + i] = Prefab("BigMap" + (i + 1), g =>
            {
                g.AddComponent<BigMapControler>();
                for (int n = 1; n <= 10; n++)
                    Button(g, "Button" + n, ui, "BigMapLevel").AddComponent<UISprite>();
                // Chapter index 1, for instance, yields chests Baoxiang3, Baoxiang4 and Baoxiang5.
                foreach (int c in ChestsOf[chapter])
                    Fill(Button(g, "Baoxiang" + c, ui, "GetReward").AddComponent<GameGetReward>());
                Button(g, "Shop", ui, "Game_Shop");
                Button(g, "Back", ui, "BigMapBack");
            });
        }
        p[7] = Prefab("NetWorkPlay", g =>
        {
            Button(g, "Play", ui, "NetWorkPlay");
            Button(g, "Back", ui, "MapBack");
        });
        for (int i = 0; i < 4; i++)
            p[8 + i] = Prefab("Dialog" + (i + 1), g => Dialog(g));
        p[12] = Prefab("ShowBlack", g => { });
        p[13] = Prefab("Shop", g =>
        {
            GameShopControler shop = g.AddComponent<GameShopControler>();
            Fill(shop);
            UIAnimationLockButton[] boosts = { shop.uibutton1, shop.uibutton2, shop.uibutton3, shop.uibutton4, shop.uibutton5, shop.uibutton6 };
            for (int i = 0; i < 6; i++)
            {
                Fill(boosts[i]);
                boosts[i].functionName = "BuySkill" + (i + 1);
                boosts[i].TargetName = "Shop";
                // Each skill frame sends OnPress to its lock button's own object, which carries
                // functionName BuySkillN and TargetName Shop.
                Click(Framed(boosts[i], "Skill" + (i + 1)), boosts[i].gameObject, "OnPress");
            }
            Click(Framed(shop.BuyButton, "Buy"), g, "BuySkill");
            Click(Framed(shop.BuyGoldButton, "BuyGold"), g, "BuyGolds");
            Button(g, "Back", ui, "Game_ShopBack");
        });
        p[14] = Prefab("DeleteDialog", g => Dialog(g));
        p[17] = Prefab("Help", g => Button(g, "Back", ui, "GameHelpBack"));
        p[18] = Prefab("Ready", g =>
        {
            ReadyControler ready = g.AddComponent<ReadyControler>();
            // Arrays get five children each except ShowTextLabel, which gets three.
            Fill(ready, 5, new Dictionary<string, int> { { "ShowTextLabel", 3 } });
            foreach (UISprite[] level in new[] { ready.Buy1Sprite, ready.Buy2Sprite, ready.Buy3Sprite })
                foreach (UISprite s in level) s.spriteName = "readybuylevel1";
            for (int i = 1; i <= 4; i++) Button(g, "Buy" + i, g, "Buy" + i);
            for (int i = 1; i <= 5; i++) Button(g, "Good" + i, g, "BuyGood" + i);
            Button(g, "BuyGolds", g, "BuyGolds");
            Button(g, "Start", ui, "LoadLevel");
        });
        p[22] = Prefab("Achievement", g => { });
    }

    /// <summary>The chests (GameGetReward "Baoxiang1..8") on each chapter's level map.</summary>
    static readonly int[][] ChestsOf = { new[] { 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 } };

    /// <summary>Makes an existing object a button: a UIButtonMessage sending functionName to target.</summary>
    static void Click(GameObject b, GameObject target, string functionName)
    {
        UIButtonMessage m = b.AddComponent<UIButtonMessage>();
        m.target = target;
        m.functionName = functionName;
    }

    /// <summary>A confirm dialog: its text label, and OK and Cancel buttons that close it.</summary>
    static DialogText Dialog(GameObject g)
    {
        DialogText d = g.AddComponent<DialogText>();
        // The label starts with empty text; OK and Cancel send OnOK and OnCancel to the dialog
        // itself.
        d.textlabel = Label(g, "Text");
        Button(g, "OK", g, "OnOK");
        Button(g, "Cancel", g, "OnCancel");
        return d;
    }
}
