using System.Collections.Generic;
using UnityEngine;

/// <summary>The battle's skill panels, skill and item effects, towers and world effects.</summary>
public static partial class Scenes
{
    /// <summary>Skins of the target marker (GameHurtIcon.InitSkin picks one by IconID).</summary>
    static readonly string[] MarkerSkins = { "default", "skin1", "skin2", "skin3", "skin4", "skin5", "skin6" };

    static partial void BattleSkills()
    {
        GameObject cam = GameObject.Find("Main Camera");
        GameObject guiObject = GameObject.Find("GameGUIControler");
        GameObject run = GameObject.Find("GameRun_Group");
        initGame init = cam.GetComponent<initGame>();
        GameGUIControler gui = guiObject.GetComponent<GameGUIControler>();
        PlayingGUIManager pgm = run.GetComponent<PlayingGUIManager>();

        SkillTables(pgm);
        EffectPrefabs(init, gui);
        UnitParts(init);
        SkillPanels(gui, pgm);
        ItemBar(run, cam);
        WorldEffects(cam, init);
    }

    /// <summary>Prices, make prices and times of the skill slots the race tables leave empty: slots 2..11
    /// may be bought (state 1) for 20 * slot gold, take 5 s to unlock, cost 50 to cast and cool 8 s.</summary>
    static void SkillTables(PlayingGUIManager pgm)
    {
        SkillTable(pgm.human_skillunlock, pgm.human_skillPrice, pgm.human_skillMakePrice, pgm.human_max_activetime, pgm.human_max_maketime);
        SkillTable(pgm.elves_skillunlock, pgm.elves_skillPrice, pgm.elves_skillMakePrice, pgm.elves_max_activetime, pgm.elves_max_maketime);
        SkillTable(pgm.orcs_skillunlock, pgm.orcs_skillPrice, pgm.orcs_skillMakePrice, pgm.orcs_max_activetime, pgm.orcs_max_maketime);
    }

    static void SkillTable(int[] unlock, int[] price, int[] make, float[] unlockTime, float[] cooldown)
    {
        for (int i = 2; i < 12; i++)
        {
            if (price[i] != 0) continue;
            if (unlock[i] == 0) unlock[i] = 1;
            price[i] = 20 * i;
            make[i] = 50;
            unlockTime[i] = 5f;
            cooldown[i] = 8f;
        }
    }

    /// <summary>A skill or item effect: a PlayerSkillAI with its tunables.</summary>
    static GameObject Effect(string name, int amount, float radius, float duration, GameObject call = null)
    {
        return Prefab(name, g =>
        {
            PlayerSkillAI s = g.AddComponent<PlayerSkillAI>();
            s.amount = amount;
            s.radius = radius;
            s.duration = duration;
            s.ElvesCallObject = call;
            g.AddComponent<SkeletonAnimation>();
        });
    }

    /// <summary>initGame's race arrays from index 5 (skills and the tower), its items C, and the item
    /// effects GameGUIControler.SkillObject.</summary>
    static void EffectPrefabs(initGame init, GameGUIControler gui)
    {
        GameObject golem = Copy(init.ElvesPrefab, 1, "ElvesGolem");
        init.HumanPrefab[5] = Effect("HumanSkillLight", 150, 0, 0);
        init.HumanPrefab[6] = Effect("HumanSkillFlash", 200, 0, 0);
        init.HumanPrefab[7] = Effect("HumanSkillSnow", 0, 250, 5);
        init.HumanPrefab[8] = Tower(init.HumanPrefab, "HumanTower");
        init.ElvesPrefab[5] = Effect("ElvesSkillInvincible", 0, 0, 8);
        init.ElvesPrefab[6] = Effect("ElvesSkillCopy", 0, 0, 0);
        init.ElvesPrefab[7] = Effect("ElvesSkillCall", 0, 0, 0, golem);
        init.ElvesPrefab[8] = Effect("ElvesSkillArrows", 120, 250, 0);
        init.ElvesPrefab[9] = Tower(init.ElvesPrefab, "ElvesTower");
        init.OrcsPrefab[5] = Effect("OrcsSkillSacrifice", 0, 0, 0);
        init.OrcsPrefab[6] = Effect("OrcsSkillTrap", 0, 0, 0);
        init.OrcsPrefab[7] = Effect("OrcsSkillPoisonbomb", 30, 250, 5);
        init.OrcsPrefab[8] = Tower(init.OrcsPrefab, "OrcsTower");
        init.C = new[] { Effect("ItemStone", 0, 0, 0, Copy(init.HumanPrefab, 3, "StoneGolem")), Effect("ItemFire", 300, 300, 0) };
        gui.SkillObject = new[] { Effect("ItemIce", 0, 400, 8), Effect("ItemFireDisk", 500, 400, 0) };
    }

    /// <summary>A copy of one of the race's unit prefabs under another name, itself a prefab.</summary>
    static GameObject Copy(GameObject[] units, int index, string name)
    {
        GameObject g = (GameObject)UnityEngine.Object.Instantiate(units[index]);
        g.name = name;
        return Engine.Prefab(g);
    }

    /// <summary>A built tower: the race's ranged unit that does not move.</summary>
    static GameObject Tower(GameObject[] units, string name)
    {
        GameObject t = Copy(units, 2, name);
        EnemyAI ai = t.GetComponent<EnemyAI>();
        ai.EnemyID = 5;
        ai.moveSpeed = 0;
        ai.attackRange = 300;
        ai.IsInitPath = false;
        return t;
    }

    /// <summary>Every unit prefab and castle: the markers (hurtObject) and GameControlerFPS.</summary>
    static void UnitParts(initGame init)
    {
        var units = new List<GameObject>();
        foreach (GameObject[] a in new[] { init.HumanPrefab, init.ElvesPrefab, init.OrcsPrefab, init.C })
            units.AddRange(a);
        foreach (GameObject g in units.ToArray())
        {
            PlayerSkillAI s = g.GetComponent<PlayerSkillAI>();
            if (s != null && s.ElvesCallObject != null) units.Add(s.ElvesCallObject);
        }
        foreach (GameObject g in units)
        {
            EnemyAI ai = g.GetComponent<EnemyAI>();
            if (ai == null) continue;
            if (g.GetComponent<GameControlerFPS>() == null) g.AddComponent<GameControlerFPS>();
            Markers(ai, true);
        }
        foreach (CastleAI castle in new[] { init.playerCastle, init.enemyCastle })
            Markers(castle.GetComponent<EnemyAI>(), false);
    }

    /// <summary>A unit's icons, all inactive: HurtID 0 the target marker (hurtObject[0]; none on a castle),
    /// 1 hit, 2 shield, 3 frozen, 4 stunned, 5 the health bar, 6 trapped; hurtObject[5] is the trap: a copy
    /// of the unit, without icons, that comes out on the player's side when the unit is trapped.</summary>
    static void Markers(EnemyAI ai, bool trap)
    {
        if (ai.hurtObject != null && ai.hurtObject.Length > 1 && ai.hurtObject[1] != null) return;
        GameObject unit = ai.gameObject;
        GameObject copy = null;
        if (trap)
        {
            copy = (GameObject)UnityEngine.Object.Instantiate(unit);
            copy.name = unit.name + "Trap";
            copy.GetComponent<EnemyAI>().hurtObject = new GameObject[6];
            Engine.Prefab(copy);
            copy.transform.parent = unit.transform;
            copy.transform.localPosition = Vector3.zero;
            copy.active = false;
        }
        var icons = new GameObject[7];
        // A castle is never a skill's target: it has no target marker.
        for (int id = trap ? 0 : 1; id < 7; id++)
        {
            GameObject icon = Obj("HurtIcon" + id, unit);
            icon.transform.localPosition = new Vector3(0, 60, -1);
            SkeletonAnimation anim = icon.AddComponent<SkeletonAnimation>();
            if (id == 0) anim.skinNames = MarkerSkins;
            GameHurtIcon h = icon.AddComponent<GameHurtIcon>();
            h.HurtID = id;
            if (id == 5)
            {
                Widget<UISprite>(icon, "Background1");
                Widget<UISprite>(icon, "HP1");
            }
            icon.active = false;
            icons[id] = icon;
        }
        ai.hurtObject = new[] { icons[0], icons[1], icons[2], icons[3], icons[4], copy };
    }

    /// <summary>GUIObjects 2..4: the skill panels of the three races (UI_Skill), buttons "1".."11" with
    /// their price label, sprites, checkbox and locked animation; 13 the in-battle shop, 14 reward, 15 gift.</summary>
    static void SkillPanels(GameGUIControler gui, PlayingGUIManager pgm)
    {
        // Force 0, 2 and 1 show screens 2, 3 and 4.
        string[] names = { "HumanSkill_Group", "ElvesSkill_Group", "OrcsSkill_Group" };
        for (int f = 0; f < 3; f++)
            gui.GUIObjects[2 + f] = Prefab(names[f], g =>
            {
                UI_Skill panel = g.AddComponent<UI_Skill>();
                // The Orcs panel's eleventh entry is a spare: it holds ten buttons.
                panel.ButtonList = new GameObject[f == 2 ? 10 : 11];
                for (int i = 0; i < panel.ButtonList.Length; i++)
                {
                    GameObject b = Button(g, (i + 1).ToString(), g, "OnClickOK");
                    b.AddComponent<UICheckbox>().eventReceiver = g;
                    Label(b, "Price");
                    foreach (string s in new[] { "gold", "Foreground", "Checkmark", "Background" }) Widget<UISprite>(b, s);
                    GameObject lockAnim = Obj("Lock", b);
                    lockAnim.AddComponent<Renderer>();
                    lockAnim.AddComponent<UIAnimationButton>().skeletonAnimation = lockAnim.AddComponent<SkeletonAnimation>();
                    panel.ButtonList[i] = b;
                }
                panel.NewSkillButton = pgm.NewSkillButton2;
                panel.SkillOkSpriteName = "uiskillok";
                panel.desc = Label(g, "Desc");
                panel.TeachAnimation = new SkeletonAnimation[10];
                for (int i = 0; i < 10; i++) panel.TeachAnimation[i] = Widget<SkeletonAnimation>(g, "Teach" + i);
            });
        gui.GUIObjects[13] = Prefab("GameRunShop", g =>
        {
            GameRunShopControler shop = g.AddComponent<GameRunShopControler>();
            shop.GoldsShow = Label(g, "GoldsShow");
            shop.ButtonSprite = Widget<UISprite>(Button(g, "ButtonBuy", g, "OnBuy1"), "Background");
            Button(g, "ButtonClose", g, "OnClosedThis");
        });
        gui.GUIObjects[14] = Prefab("GameReward", g => Fill(g.AddComponent<RewardControler>()));
        gui.GUIObjects[15] = Prefab("GameGift", g => { });
    }

    /// <summary>The skill panel's button (GameManager.ShowSkill); GameRunSkill on GameRun_Group: the five
    /// item buttons (UseSkill1..5) with their cooldown sprites, counts and highlights, and the game-speed
    /// button.</summary>
    static void ItemBar(GameObject run, GameObject cam)
    {
        Button(run, "ButtonSkill", cam, "ShowSkill");
        GameRunSkill items = run.GetComponent<GameRunSkill>() ?? run.AddComponent<GameRunSkill>();
        items.GameSkill = new GameObject[6];
        items.AnimationSkill = new GameObject[6];
        items.CollingSprite = new UISprite[5];
        var counts = new UILabel[5];
        for (int i = 0; i < 6; i++)
        {
            GameObject b = Button(run, i < 5 ? "ButtonItem" + (i + 1) : "ButtonSpeed", run, i < 5 ? "UseSkill" + (i + 1) : "ChangeGameSpeed");
            b.transform.localPosition = new Vector3(-300 + 90 * i, -200, 0);
            items.GameSkill[i] = b;
            items.AnimationSkill[i] = Obj("Highlight", b);
            items.AnimationSkill[i].AddComponent<Renderer>();
            if (i < 5)
            {
                items.CollingSprite[i] = Widget<UISprite>(b, "Cooling");
                counts[i] = Label(b, "Count");
            }
        }
        items.GoldsCountLabel = counts[0];
        items.GoldsStoneLabel = counts[1];
        items.GoldsFireLabel = counts[2];
        items.GoldsXiaoIceLabel = counts[3];
        items.GoldsXiaoFireLabel = counts[4];
        items.GameSpeedBg = Widget<UISprite>(items.GameSkill[5], "Background");
        items.GameSpeedBg.spriteName = "gamespeed1";
        items.maketime = new float[] { 0f, 10f, 10f, 10f, 10f };
    }

    /// <summary>Tower slots and two map pickups (gold, mana) by the lane, the weather, the ambient sounds under the camera
    /// and the parallax background layer.</summary>
    static void WorldEffects(GameObject cam, initGame init)
    {
        Vector3 home = init.playerCastle.transform.position;
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Obj("TowerBase" + (i + 1), null, "Tower");
            slot.transform.position = new Vector3(home.x + 300 + 250 * i, home.y + 80, home.z + 1);
            slot.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
            slot.AddComponent<Renderer>();
            TowerBaseControler t = slot.AddComponent<TowerBaseControler>();
            t.hurtObject = Obj("TowerMark", slot);
            t.hurtObject.active = false;
        }
        MapPickup("ScenceGold", 0, 150, new Vector3(home.x + 450, home.y + 120, home.z));
        MapPickup("ScenceMana", 1, 80, new Vector3(home.x + 550, home.y + 120, home.z));

        WeatherSystem weather = cam.GetComponent<WeatherSystem>() ?? cam.AddComponent<WeatherSystem>();
        weather.TreeLeafObject = WeatherPrefab("TreeLeaf", 0);
        weather.DarkCloudObject = WeatherPrefab("DarkCloud", 2);
        weather.SunLightObject = WeatherPrefab("SunLight", 0);
        weather.RainObject = Obj("Rain", cam);
        weather.RainObject.AddComponent<SkeletonAnimation>();

        GameEffectAudioControl sounds = cam.GetComponentInChildren<GameEffectAudioControl>() ?? Widget<GameEffectAudioControl>(cam, "GameEffectAudio");
        Fill(sounds, 2, new Dictionary<string, int> { { "EffectSource", 5 }, { "EffectClip", 5 }, { "EnemyEffectSource", 17 } });

        GameObject layer = Obj("BackGround_Far");
        layer.transform.position = new Vector3(home.x, home.y + 200, 50);
        layer.AddComponent<MapMove>().MoveSpeed = 4f;
    }

    /// <summary>A pickup standing on the map: type 0 pays gold, 1 mana, once tapped.</summary>
    static void MapPickup(string name, int type, int num, Vector3 position)
    {
        GameObject g = Obj(name);
        g.transform.position = position;
        g.AddComponent<BoxCollider>().size = new Vector3(60, 60, 1);
        g.AddComponent<SkeletonAnimation>();
        ScenceGoldControler gold = g.AddComponent<ScenceGoldControler>();
        gold.ScenceGoldType = type;
        gold.ScenceGoldNum = num;
    }

    static GameObject WeatherPrefab(string name, int type)
    {
        return Prefab(name, g =>
        {
            g.AddComponent<SkeletonAnimation>();
            g.AddComponent<WeatherSystemObject>().ScenceType = type;
        });
    }
}
