using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>The battle scene ("loading"): the level of GUIControler.GameSelectLevel.</summary>
public static partial class Scenes
{
    /// <summary>The level's win rule (GameOver.GamePassStype) and its parameter, by level 1..36, read
    /// off the mission texts: 0 destroy the castle, 1 hold out (seconds), 2 gold, 3 mana, 6 reach a
    /// distance, 7 trap enemies.</summary>
    static readonly int[] BattlePassType = { 0, 0, 6, 2, 0, 0, 1, 0, 0, 1, 0, 0, 7, 0, 1, 0, 0, 0, 1, 0, 0, 0, 6, 0, 3, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0, 0 };
    static readonly int[] BattlePassParameter = { 0, 0, 2000, 2000, 0, 0, 180, 0, 0, 180, 0, 0, 5, 0, 180, 0, 0, 0, 480, 0, 0, 0, 2000, 0, 2000, 0, 0, 0, 180, 180, 0, 0, 0, 0, 0, 0 };

    /// <summary>The lane: the camera sees 800 x 480 world units; the level is 2400 long.</summary>
    const float BattleMapEnd = 2400f, BattleLaneY = 100f;

    static void BattleScene()
    {
        int level = GUIControler.GameSelectLevel;
        if (level < 1 || level > BattlePassType.Length) level = 1;

        GameObject cam = Obj("Main Camera", null, "MainCamera");
        cam.transform.position = new Vector3(400, 240, -10);
        cam.AddComponent<Camera>().orthographicSize = 240;
        cam.AddComponent<GameManager>();
        initGame init = cam.AddComponent<initGame>();
        GameOver over = cam.AddComponent<GameOver>();
        cam.AddComponent<OnTonch>();

        Obj("mapend").transform.position = new Vector3(BattleMapEnd, 0, 0);
        iTweenPath path = Obj("mypath").AddComponent<iTweenPath>();
        path.pathName = "mypath";
        path.nodes = new List<Vector3> { new Vector3(150, BattleLaneY, 1), new Vector3(800, BattleLaneY + 10, 1), new Vector3(1600, BattleLaneY - 10, 1), new Vector3(2250, BattleLaneY, 1) };
        init.GameParentPanel = Obj("GameParent").transform;
        init.MapEnd = GameObject.Find("mapend").transform;

        GameObject mapIcon = Prefab("MapIcon", g => g.AddComponent<UISprite>());
        init.playerCastle = BattleCastle("PlayerCastle", 0, 100, mapIcon);
        init.enemyCastle = BattleCastle("EnemyCastle", 1, 2300, mapIcon);
        init.playerCastle.playerGolds = 300;
        init.enemyCastle.playerGolds = 300;
        BattleMine("PlayerGold", 0, 350, mapIcon);
        BattleMine("EnemyGold", 1, 2050, mapIcon);

        init.HumanPrefab = BattleRace("Human", 9, mapIcon, new[] { "Peasant", "Footman", "Gunner", "Paladin", "Chariot" });
        init.ElvesPrefab = BattleRace("Elves", 10, mapIcon, new[] { "Peasant", "Near", "Far", "Druid", "Panda" });
        init.OrcsPrefab = BattleRace("Orcs", 9, mapIcon, new[] { "Peasant", "Near", "Far", "Behemoth", "Witchdoctor" });
        init.GoldAnimation = BattleMoney(cam, "GoldAnimation");
        init.MpAnimation = BattleMoney(cam, "MpAnimation");

        GameObject uiCam = Obj("UICamera");
        uiCam.transform.position = new Vector3(0, 5000, 0);
        Camera uiCamera = uiCam.AddComponent<Camera>();
        uiCamera.orthographicSize = 240;

        GameObject guiObject = Obj("GameGUIControler");
        guiObject.transform.position = uiCam.transform.position;
        GameGUIControler gui = guiObject.AddComponent<GameGUIControler>();
        gui.GUIParent = Obj("Panel", guiObject).transform;
        gui.UICamera = uiCamera;

        GameObject run = Obj("GameRun_Group", guiObject);
        PlayingGUIManager pgm = BattleRunGroup(run, cam, init, uiCamera);
        gui.playerManager = pgm;
        gui.GameRunGroup = run;
        gui.GUIObjects = BattlePrefabs(guiObject, cam);

        over.GamePassStype = BattlePassType[level - 1];
        over.GamePassParameter = BattlePassParameter[level - 1];
        // The trap goal counts the near unit of the enemy's race (EnenmySelectForce 1 Elves, 2 Orcs).
        GameObject[] enemyRace = new[] { init.HumanPrefab, init.ElvesPrefab, init.OrcsPrefab }[GameManager.EnenmySelectForce];
        over.GamePassParameter1 = enemyRace[1].GetComponent<EnemyAI>().AllEnemyID;
        over.GameRunUI = run;
        over.playercastle = init.playerCastle;
        over.enemycastle = init.enemyCastle;

        GameObject music = Obj("GameAudioBg");
        GameMusicAudioContronler audio = music.AddComponent<GameMusicAudioContronler>();
        audio.BackGroundSource = music.AddComponent<AudioSource>();
        Fill(audio, 3);

        Services();
        BattleSkills();
    }

    /// <summary>The skills, items, towers and world effects of the battle (BattleSkillPrefabs.cs):
    /// called last, it finds the scene's objects by name and fills their skill and effect prefabs.</summary>
    static partial void BattleSkills();

    /// <summary>A castle: an EnemyAI of EnemyID 6 that does not move, with its CastleAI.</summary>
    static CastleAI BattleCastle(string name, int side, float x, GameObject mapIcon)
    {
        GameObject g = Obj(name, null, "Player");
        g.transform.position = new Vector3(x, BattleLaneY + 20, 2);
        g.AddComponent<BoxCollider>().size = new Vector3(160, 200, 1);
        g.AddComponent<Renderer>();
        g.AddComponent<SkeletonAnimation>();
        EnemyAI ai = g.AddComponent<EnemyAI>();
        ai.froceID = side;
        ai.dir = 1 - side;
        ai.EnemyID = 6;
        ai.AllEnemyID = 6;
        ai.curHp = ai.maxHp = 600;
        ai.defence = 5;
        ai.attack = 0;
        ai.attackRange = 0;
        ai.moveSpeed = 0;
        ai.IsInitPath = false;
        ai.mapShow = mapIcon;
        ai.hurtObject = new GameObject[6];
        return g.AddComponent<CastleAI>();
    }

    static void BattleMine(string name, int side, float x, GameObject mapIcon)
    {
        GameObject g = Obj(name, null, "Gold");
        g.transform.position = new Vector3(x, BattleLaneY - 40, 2);
        g.AddComponent<SkeletonAnimation>();
        GoldAI gold = g.AddComponent<GoldAI>();
        gold.froceID = side;
        gold.mapShow = mapIcon;
    }

    /// <summary>The race's units 0..4 (peasant, near, far, large, assist: hp, attack, defence, range,
    /// attack time, speed; the far and assist units shoot); its skills and tower follow (BattleSkillPrefabs.cs).</summary>
    static GameObject[] BattleRace(string race, int size, GameObject mapIcon, string[] units)
    {
        int force = race == "Human" ? 0 : race == "Orcs" ? 1 : 2;
        int[] hp = { 60, 200, 120, 400, 260 }, attack = { 0, 20, 25, 35, 30 }, defence = { 0, 2, 0, 5, 2 };
        float[] range = { 0, 50, 250, 60, 220 }, time = { 1, 1, 1.5f, 1.2f, 2 }, speed = { 60, 50, 45, 55, 40 };
        var a = new GameObject[size];
        for (int i = 0; i < units.Length; i++)
        {
            int k = i;
            GameObject shot = k == 2 || k == 4 ? BattleBullet(race + units[k] + "Bullet") : null;
            a[i] = Prefab(race + units[i], g =>
            {
                g.tag = "Player";
                g.AddComponent<BoxCollider>().size = new Vector3(60, 80, 1);
                g.AddComponent<Renderer>();
                g.AddComponent<SkeletonAnimation>();
                EnemyAI ai = g.AddComponent<EnemyAI>();
                ai.EnemyID = k;
                ai.AllEnemyID = force * 10 + k;
                ai.curHp = ai.maxHp = hp[k];
                ai.attack = attack[k];
                ai.defence = defence[k];
                ai.attackRange = range[k];
                ai.attackTime = time[k];
                ai.moveSpeed = speed[k];
                ai.bullet = shot;
                ai.mapShow = mapIcon;
                ai.hurtObject = new GameObject[6];
            });
        }
        return a;
    }

    /// <summary>A straight bullet (bulletAI) whose core carries its animation and collider.</summary>
    static GameObject BattleBullet(string name)
    {
        return Prefab(name, g =>
        {
            bulletAI b = g.AddComponent<bulletAI>();
            b.core = Obj("core", g);
            b.core.AddComponent<SkeletonAnimation>();
            b.core.AddComponent<BoxCollider>().size = new Vector3(20, 20, 1);
            b.BulletEffect = new AudioClip[0];
        });
    }

    static UIMoneyControler BattleMoney(GameObject parent, string name)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Renderer>();
        g.AddComponent<SkeletonAnimation>();
        return g.AddComponent<UIMoneyControler>();
    }

    /// <summary>GameRun_Group: gold, mana and goal labels, the skill buttons PlayingGUIManager makes
    /// from its tables, the minimap with its view frame and touch strip, the fog, pause and skill
    /// panel buttons.</summary>
    static PlayingGUIManager BattleRunGroup(GameObject run, GameObject cam, initGame init, Camera uiCamera)
    {
        run.AddComponent<AudioSource>();
        PlayingGUIManager pgm = run.AddComponent<PlayingGUIManager>();
        run.AddComponent<GameRunSkill>();
        Fill(run.AddComponent<GameBgMusic>());
        pgm.GoldsNum = Label(run, "GoldsNum");
        pgm.MpNum = Label(run, "MpNum");
        pgm.TimeShow = Label(run, "TimeShow");
        pgm.playercastle = init.playerCastle;
        pgm.UICameraUsed = uiCamera;
        pgm.HumanEffectSound = new AudioClip { name = "HumanEffectSound" };
        pgm.ElvesEffectSound = new AudioClip { name = "ElvesEffectSound" };
        pgm.OrcesEffectSound = new AudioClip { name = "OrcesEffectSound" };
        pgm.NotEnoughEffectSound = new AudioClip { name = "NotEnoughEffectSound" };
        pgm.ButtonActiveEffectSound = new AudioClip { name = "ButtonActiveEffectSound" };

        GameObject frame = Obj("SkillFrame", run);
        Widget<UISprite>(frame, "SkillFrameBg");
        pgm.SkillButton = Button(frame, "SkillButton", cam, "ShowSkill");
        Button(run, "ButtonPause", cam, "GamePause");
        pgm.NewSkillButton = BattleSkillButton("NewSkillButton");
        pgm.NewSkillButton2 = BattleSkillButton("NewSkillButton2");

        // Slots 0 (peasant) and 1 (the near unit) are open from the start; prices and cooldowns in
        // gold and seconds. The other slots are the skill panel's (BattleSkillPrefabs.cs).
        foreach (var t in new[] {
            (pgm.human_skillunlock, pgm.human_skillMakePrice, pgm.human_max_maketime),
            (pgm.elves_skillunlock, pgm.elves_skillMakePrice, pgm.elves_max_maketime),
            (pgm.orcs_skillunlock, pgm.orcs_skillMakePrice, pgm.orcs_max_maketime) })
        {
            t.Item1[0] = t.Item1[1] = 3;
            t.Item2[0] = 50;
            t.Item2[1] = 100;
            t.Item3[0] = 3;
            t.Item3[1] = 5;
        }

        // The minimap: 750 units wide under GUIParent; its touch strip is the collider "Child" on
        // the GUI layer, at the top of the screen.
        GameObject map = Obj("MiniMap", run);
        map.transform.position = uiCamera.transform.position + new Vector3(-75, 200, 0);
        pgm.GUIParent = map.transform;
        pgm.SelectBg = Obj("SelectBg", map);
        pgm.SelectBg.AddComponent<UISprite>().spriteName = "uimap_select";
        pgm.TouchMap = Obj("Child", map);
        pgm.TouchMap.layer = LayerMask.NameToLayer("GUI");
        pgm.TouchMap.transform.localPosition = new Vector3(75, 0, 0);
        pgm.TouchMap.AddComponent<BoxCollider>().size = new Vector3(750, 60, 1);
        // The fog stands in the world, its edge at x 700 until the front unit pushes it on.
        pgm.MapMiwu = Obj("MapMiwu");
        pgm.MapMiwu.transform.position = new Vector3(700, 240, 0);
        return pgm;
    }

    /// <summary>A skill button: UISkillCooling with its icon ("Background"), cooldown fill ("Foreground")
    /// and price animation.</summary>
    static GameObject BattleSkillButton(string name)
    {
        return Prefab(name, g =>
        {
            g.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
            UISkillCooling c = g.AddComponent<UISkillCooling>();
            Widget<UISprite>(g, "Background");
            UISprite fg = Widget<UISprite>(g, "Foreground");
            fg.spriteName = "uiskillun";
            fg.fillAmount = 0;
            c.AnimationMoney = BattleMoney(g, "Money");
        });
    }

    /// <summary>GameGUIControler's screens: 1 pause, 5 result, 6 confirm dialog, 7..11 dialogs,
    /// 12 backdrop, 16 fail shop; 2..4 and 13..15 are the skill panels' (BattleSkillPrefabs.cs).</summary>
    static GameObject[] BattlePrefabs(GameObject guiObject, GameObject cam)
    {
        var p = new GameObject[17];
        p[1] = Prefab("Pause_Group", g =>
        {
            GamePauseControler pause = g.AddComponent<GamePauseControler>();
            pause.TaskLabel = Label(g, "TaskLabel");
            pause.TaskDes = Label(g, "TaskDes");
            GameRunMusic music = g.AddComponent<GameRunMusic>();
            music.bgMusic = Widget<UISprite>(Button(g, "ButtonMusic", g, "BgMusicControl"), "Background");
            music.bgEffect = Widget<UISprite>(Button(g, "ButtonEffect", g, "BgEffectControl"), "Background");
            Button(g, "ButtonResume", cam, "GameBack");
            Button(g, "ButtonRestart", cam, "GameRestart");
            Button(g, "ButtonMenu", cam, "Back_MainMenu");
        });
        p[5] = Prefab("GamePass", g =>
        {
            g.AddComponent<AudioSource>();
            GamePassControler pass = g.AddComponent<GamePassControler>();
            pass.box = g.AddComponent<BoxCollider>();
            pass.box.size = new Vector3(800, 480, 1);
            UIButtonMessage click = g.AddComponent<UIButtonMessage>();
            click.functionName = "Onclick";
            // The result's widgets sit under a panel, which the level-3 notice hides.
            GameObject panel = Obj("ResultPanel", g);
            pass.WinAnimation = BattleResult(panel, "WinAnimation", 1);
            pass.WinObject = Obj("WinObject", panel);
            pass.GoldAnimation = BattleResult(pass.WinObject, "GoldAnimation", 0);
            pass.ScoreAnimation = BattleResult(pass.WinObject, "ScoreAnimation", 0);
            pass.GoldNum = Label(pass.GoldAnimation.gameObject, "GoldNum");
            pass.ScoreNum = Label(pass.ScoreAnimation.gameObject, "ScoreNum");
            pass.GameCensusObject = Obj("GameCensusObject", panel);
            GameObject census = pass.GameCensusObject;
            pass.PlayerProduceLable = Label(census, "PlayerProduceLable");
            pass.PlayerProduce = Label(census, "PlayerProduce");
            pass.PlayerkillLable = Label(census, "PlayerkillLable");
            pass.Playerkill = Label(census, "Playerkill");
            pass.EnemyProduceLable = Label(census, "EnemyProduceLable");
            pass.EnemyProduce = Label(census, "EnemyProduce");
            pass.EnemykillLable = Label(census, "EnemykillLable");
            pass.Enemykill = Label(census, "Enemykill");
            pass.GameTimeLable = Label(census, "GameTimeLable");
            pass.GameTime = Label(census, "GameTime");
            pass.UseGoodsLable = Label(census, "UseGoodsLable");
            pass.EffectClip = new[] { "Win", "HumanFail", "OrcsFail", "ElvesFail" }.Select(n => new AudioClip { name = n }).ToArray();
        });
        p[6] = Prefab("SureDialog", g => Dialog(g));
        for (int i = 7; i <= 11; i++) p[i] = Prefab("Dialog" + (i - 6), g => Dialog(g));
        p[12] = Prefab("ShowBlack", g => { });
        p[16] = Prefab("GameFailShop", g =>
        {
            g.AddComponent<GameFailShop>();
            Button(g, "ButtonBuy", g, "OnBuy2OK");
            Button(g, "ButtonClose", g, "OnClosed");
        });
        return p;
    }

    /// <summary>A result-screen figure (GameWin) with its Spine animation; type 1 wears the player's
    /// race skin.</summary>
    static GameWin BattleResult(GameObject parent, string name, int type)
    {
        GameObject g = Obj(name, parent);
        SkeletonAnimation anim = g.AddComponent<SkeletonAnimation>();
        anim.skinNames = new[] { "skin1", "skin2", "skin3", "skin1_A", "skin2_A", "skin3_A" };
        GameWin win = g.AddComponent<GameWin>();
        win.skeletonAnimation = anim;
        win.GameWinType = type;
        return win;
    }
}
