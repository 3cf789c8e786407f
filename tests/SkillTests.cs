/*
 * Drives battles through TestGame's commands and checks the skill panel, targeted and area skills,
 * items with the in-battle shop, game speed, pickups, the far background layer and weather. Battle
 * starts each scenario as a fresh run with a chosen level and race, then tops up gold and mana.
 * Buy unlocks skill slots, Unit places units that neither move nor hit, and Tap turns a world
 * point into a screen tap. Checks read the live scene through Pgm, Init and Castle, and game time
 * moves forward only through explicit run commands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 15, 16, 17 and 22: the skill panel, casting, items and the in-battle shop, world effects.</summary>
public class SkillTests
{
    /// <summary>
    /// Race indices written to GameManager.PlayerSelectForce; the tests pick the matching prefab
    /// array (HumanPrefab, OrcsPrefab, ElvesPrefab) by hand.
    /// </summary>
    const int Human = 0, Orcs = 1, Elves = 2;

    /// <summary>A new run straight into the battle of that level with the player's race.</summary>
    static void Battle(int race, int level = 3)
    {
        // Start uses a new save file and restores static fields, so speed, item counts and unlocks
        // from an earlier battle do not carry over.
        TestGame.Start();
        // Level and race are set before the loading scene is entered, and the one-second run that
        // follows brings the battle scene up.
        GUIControler.GameSelectLevel = level;
        GameManager.PlayerSelectForce = race;
        Application.LoadLevel("loading");
        TestGame.Do("run 1");
        // Gold and mana are set only after that run, because Castle reads the castle from the
        // battle scene's camera.
        Castle.playerGolds = 5000;
        Castle.playerMp = 1000;
    }

    /// <summary>
    /// These look objects up on every access rather than caching them, so they stay correct after
    /// Battle replaces the scene within one test.
    /// </summary>
    static PlayingGUIManager Pgm { get { return TestGame.Find("GameRun_Group").GetComponent<PlayingGUIManager>(); } }
    static initGame Init { get { return Camera.main.GetComponent<initGame>(); } }
    static CastleAI Castle { get { return Init.playerCastle; } }

    /// <summary>Buys skill slots on the skill panel (select, then buy) and waits until they unlock.</summary>
    static void Buy(params int[] slots)
    {
        // For each slot: open the panel, click once to select (skillunlock becomes 1), then again
        // to buy (2). The panel closes after a purchase, so it is reopened for every slot.
        foreach (int slot in slots)
            TestGame.Do("send ButtonSkill OnClick", "send " + slot + " OnClick", "send " + slot + " OnClick");
        // One wait covers all the slots bought; the first test shows six seconds takes a bought
        // slot to state 3.
        TestGame.Do("run 6");
    }

    /// <summary>A unit of the race's prefab standing at x on the lane (side 0 player, 1 AI).</summary>
    static EnemyAI Unit(GameObject prefab, int side, float x)
    {
        GameObject g = (GameObject)Object.Instantiate(prefab);
        g.transform.parent = Init.GameParentPanel;
        EnemyAI ai = g.GetComponent<EnemyAI>();
        // froceID 0 is the player's side and 1 the AI's.
        ai.froceID = side;
        // With path setup off and zero speed and attack, the unit stays where it is put and deals
        // no damage, so hp and position checks depend only on the skill under test.
        ai.IsInitPath = false;
        ai.moveSpeed = 0;
        ai.attack = 0;
        g.transform.position = new Vector3(x, 100, 1);
        // A short run lets the unit's own start-up code run before the test uses it.
        TestGame.Do("run 0.1");
        return ai;
    }

    static void Tap(Vector3 world)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(world);
        // Invariant culture keeps the decimal point a dot whatever the machine's locale. The
        // 0.1-second run lets the tap take effect before the caller asserts.
        TestGame.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", p.x, p.y), "run 0.1");
    }

    /// <summary>
    /// Reads the remaining cooldown from the button whose UISkillCooling index matches the slot;
    /// First throws when no button matches.
    /// </summary>
    static float Cooldown(int slot) { return Pgm.skilltarget.First(b => b != null && b.GetComponent<UISkillCooling>().skillindex == slot).GetComponent<UISkillCooling>().now_time; }

    /// <summary>
    /// Counts active scene objects that carry T; used for bullets, weather objects and leftover
    /// skill objects.
    /// </summary>
    static int Count<T>() where T : Component { return Engine.SceneObjects.Count(g => g.activeInHierarchy && g.GetComponent<T>() != null); }

    static bool Shows(EnemyAI unit, int hurtId)
    {
        // Inactive children are searched too, so an icon that exists but is hidden, or hangs below
        // a deeper child, gives false.
        return unit.GetComponentsInChildren<GameHurtIcon>(true).Any(h => h.HurtID == hurtId && h.transform.parent == unit.transform && h.gameObject.active);
    }

    [Fact]
    public void SkillPanelBuysASkillThatUnlocksAfterItsTimeAndACastlePassive()
    {
        Battle(Human);
        PlayingGUIManager pgm = Pgm;
        TestGame.Do("send ButtonSkill OnClick");
        Assert.NotNull(TestGame.Find("HumanSkill_Group"));
        int gold = Castle.playerGolds;
        // The first click only selects slot 2 and shows its description; the second click buys it
        // and takes the price.
        TestGame.Do("send 2 OnClick");
        Assert.Equal(1, pgm.skillunlock[2]);
        Assert.Equal("聖光術-味方1名を治療", TestGame.Find("Desc").GetComponent<UILabel>().text);
        TestGame.Do("send 2 OnClick");
        Assert.Equal(2, pgm.skillunlock[2]);
        Assert.Equal(gold - pgm.skillPrice[2], Castle.playerGolds);
        Assert.Null(TestGame.Find("HumanSkill_Group"));
        // The slot's button now carries a cooling component, meaning the skill is bought but still
        // counting down.
        Assert.Contains("  2 [UISkillCooling]", TestGame.Show("GameRun_Group"));
        TestGame.Do("run 6");
        Assert.Equal(3, pgm.skillunlock[2]);

        Assert.False(Castle.CastleHumanSkill1);
        // Slot 9 is a castle passive: buying it sets a flag on the castle instead of adding a
        // castable skill.
        Buy(9);
        Assert.True(Castle.CastleHumanSkill1);

        // Escape closes the panel and the unit buttons work again.
        TestGame.Do("send ButtonSkill OnClick", "key Escape", "send 1 OnClick");
        Assert.NotNull(TestGame.Find("HumanFootman"));
    }

    [Fact]
    public void EachRaceCastsATargetedSkillOnAMarkedUnitAndBuildsATower()
    {
        // Human: Holy Light heals a damaged own unit; a tower goes on a marked slot.
        Battle(Human);
        Buy(2, 7);
        EnemyAI own = Unit(Init.HumanPrefab[1], 0, 300);
        // The unit is damaged to 50 so the heal shows; it ends at 200.
        own.curHp = 50;
        int mp = Castle.playerMp, gold = Castle.playerGolds;
        TestGame.Do("send 2 OnClick");
        // Arming a skill marks each valid target by activating its first hurt object.
        Assert.True(own.hurtObject[0].active);
        Tap(own.transform.position);
        // Mana falls by the slot's cast price, with up to 2 points of slack.
        Assert.InRange(Castle.playerMp, mp - Pgm.skillMakePrice[2], mp - Pgm.skillMakePrice[2] + 2);
        // Right after the cast, the cooldown reads between 7.5 and 8.
        Assert.InRange(Cooldown(2), 7.5f, 8f);
        Assert.Equal(200, own.curHp);
        TowerBaseControler slot = TestGame.Find("TowerBase1").GetComponent<TowerBaseControler>();
        TestGame.Do("send 7 OnClick");
        Assert.True(slot.hurtObject.active);
        Tap(slot.transform.position);
        // Building charges gold at the slot's cast price, with up to 5 of slack, and the slot's
        // marker is cleared once the tower stands.
        Assert.InRange(Castle.playerGolds, gold - Pgm.skillMakePrice[7], gold - Pgm.skillMakePrice[7] + 5);
        Assert.Equal("HumanTower", slot.TowerObject.name);
        Assert.False(slot.hurtObject.active);

        // Elves: the natural shield makes an own unit unhurtable for a while.
        Battle(Elves);
        Buy(3);
        own = Unit(Init.ElvesPrefab[1], 0, 300);
        TestGame.Do("send 3 OnClick");
        Tap(own.transform.position);
        // The shielded unit gets icon 2 and cannot be attacked; 9 seconds later it can be attacked
        // again.
        Assert.True(Shows(own, 2));
        Assert.False(own.isBeAttacked());
        TestGame.Do("run 9");
        Assert.True(own.isBeAttacked());

        // Orcs on level 13 (trap goal): the trapped enemy stops, is counted, and its trap comes out on
        // the player's side.
        Battle(Orcs, 13);
        Buy(6);
        EnemyAI enemy = Unit(Init.HumanPrefab[1], 1, 500);
        TestGame.Do("send 6 OnClick");
        Tap(enemy.transform.position);
        // The tap traps the enemy, adds one to the game-over trap count, and activates the trap
        // object kept in hurtObject[5], which is on side 0.
        Assert.True(enemy.isTrap);
        Assert.Equal(1, GameOver.PlayerTrapEnemyNum);
        EnemyAI trap = enemy.hurtObject[5].GetComponent<EnemyAI>();
        Assert.True(trap.gameObject.active);
        Assert.Equal(0, trap.froceID);
    }

    [Fact]
    public void ItemsPayOutStrikeOnATapOpenTheShopWhenNoneAreHeldAndSpeedCycles()
    {
        Battle(Human);
        // Using the one gold item held spends it and adds 500 gold and 250 mana, each with a
        // little slack.
        GlobalGameDate.GoldCount = 1;
        int gold = Castle.playerGolds, mp = Castle.playerMp;
        TestGame.Do("send ButtonItem1 OnClick");
        Assert.Equal(0, GlobalGameDate.GoldCount);
        Assert.InRange(Castle.playerGolds, gold + 500, gold + 505);
        Assert.InRange(Castle.playerMp, mp + 250, mp + 252);

        // Meteor fire: armed by its button, it falls where the lane is tapped.
        GlobalGameDate.FireCount = 1;
        EnemyAI enemy = Unit(Init.HumanPrefab[3], 1, 500);
        TestGame.Do("send ButtonItem3 OnClick");
        // isShowSkill is 2 while the fire item waits for its tap; the stone item below sets 1.
        Assert.Equal(2, GameRunSkill.isShowSkill);
        Tap(enemy.transform.position);
        Assert.Equal(0, GlobalGameDate.FireCount);
        Assert.Equal(100, enemy.curHp);

        // None held: the in-battle shop for that item; crystals buy it after the confirm dialog.
        TestGame.Do("send ButtonItem3 OnClick");
        Assert.Equal(2, TestGame.Find("GameRunShop").GetComponent<GameRunShopControler>().ShowIndex);
        // With no crystals, buying shows a not-enough dialog and changes nothing, and OK dismisses
        // it.
        TestGame.Do("send ButtonBuy OnClick");
        Assert.Contains("Crystal Not Enough!", TestGame.Show("SureDialog"));
        TestGame.Do("send OK OnClick");
        GlobalGameDate.DiamondCount = 300;
        // With 300 crystals, buy and confirm add one item and charge GameShopControler.Price[1].
        TestGame.Do("send ButtonBuy OnClick", "send OK OnClick");
        Assert.Equal(1, GlobalGameDate.FireCount);
        Assert.Equal(300 - GameShopControler.Price[1], GlobalGameDate.DiamondCount);
        TestGame.Do("send ButtonClose OnClick");
        Assert.Null(TestGame.Find("GameRunShop"));
        Assert.False(GameManager.isGameDialog);

        // Speed cycles 1, 2, 3 and back to 1; the third state is read from the button's sprite.
        TestGame.Do("send ButtonSpeed OnClick");
        Assert.Equal(2, EnemyAI.gamespeed);
        TestGame.Do("send ButtonSpeed OnClick");
        Assert.Equal("gamespeed3", TestGame.Find("ButtonSpeed").GetComponentInChildren<UISprite>().spriteName);
        TestGame.Do("send ButtonSpeed OnClick");
        Assert.Equal(1, EnemyAI.gamespeed);
    }

    [Fact]
    public void BulletsHitPickupsPayIconsFollowHitsWeatherComesAndGoesAndTheBackLayerFollowsTheCamera()
    {
        Battle(Human);
        EnemyAI enemy = Unit(Init.HumanPrefab[3], 1, 500);
        EnemyAI gunner = Unit(Init.HumanPrefab[2], 0, 300);
        // Only the gunner deals damage; it stands on the player's side, 200 units left of the
        // enemy.
        gunner.attack = 25;
        enemy.transform.position = new Vector3(500, 160, 1);
        bool flew = false;
        // The loop runs up to 20 steps of 0.1 seconds, stopping at the first hit, and notes
        // whether a bullet was ever active.
        for (int i = 0; i < 20 && enemy.curHp == enemy.maxHp; i++)
        {
            TestGame.Do("run 0.1");
            flew |= Count<bulletAI>() > 0;
        }
        Assert.True(flew);
        // Each hit takes 20 hp, and a second hit lands within the next 1.5 seconds.
        Assert.Equal(enemy.maxHp - 20, enemy.curHp);
        TestGame.Do("run 1.5");
        Assert.Equal(enemy.maxHp - 40, enemy.curHp);
        Assert.Contains(enemy.GetComponentsInChildren<UISprite>(), s => s.name == "HP1");
        // Once hurt, the enemy shows its HP1 sprite, and icon 5 mirrors its current hp.
        Assert.Equal(enemy.curHp, enemy.GetComponentsInChildren<GameHurtIcon>().First(h => h.HurtID == 5).curHp);

        int gold = Castle.playerGolds, mp = Castle.playerMp;
        // Both pickups pay out by the end of the one-second run: 150 to 160 gold and 80 to 85
        // mana.
        Tap(TestGame.Find("ScenceGold").transform.position);
        Tap(TestGame.Find("ScenceMana").transform.position);
        TestGame.Do("run 1");
        Assert.InRange(Castle.playerGolds, gold + 150, gold + 160);
        Assert.InRange(Castle.playerMp, mp + 80, mp + 85);
        Assert.Null(TestGame.Find("ScenceGold"));

        // The layer moves a quarter of the camera's way; the gunner, now off screen, stops animating.
        Transform layer = TestGame.Find("BackGround_Far").transform;
        float x = layer.position.x;
        Assert.True(gunner.GetComponent<SkeletonAnimation>().isUpdata);
        // The expected shift assumes the drag moves the camera 600 units, so the layer moves 150,
        // checked to one decimal place.
        TestGame.Do("drag 700 100");
        Assert.Equal(x + 600 / 4f, layer.position.x, 1);
        // The gunner at x 300 is now off screen, so its skeleton stops updating.
        Assert.False(gunner.GetComponent<SkeletonAnimation>().isUpdata);

        // The first leaves fall within 15 minutes and go within 10 more.
        int most = 0, before = 0;
        bool went = false;
        // Sixty steps of 30 seconds cover 30 minutes. most keeps the peak count of active weather
        // objects, and went turns true once the count drops between steps.
        for (int t = 0; t < 60; t++)
        {
            TestGame.Do("run 30");
            int now = Count<WeatherSystemObject>();
            most = System.Math.Max(most, now);
            went |= now < before;
            before = now;
        }
        Assert.True(most > 0);
        Assert.True(went);
        Assert.Equal("EffectClip0", TestGame.Find("EffectSource0").GetComponent<AudioSource>().lastPlayed.name);
    }

    [Fact]
    public void SkillsMarkOnlyTheUnitsTheyMayTargetAndATapOnAnotherSpendsNothing()
    {
        Battle(Human);
        Buy(2, 3);
        // Two own units, one damaged to 100, and one enemy; only the damaged unit may be healed.
        EnemyAI hurt = Unit(Init.HumanPrefab[1], 0, 300), whole = Unit(Init.HumanPrefab[1], 0, 400), enemy = Unit(Init.HumanPrefab[1], 1, 600);
        hurt.curHp = 100;
        TestGame.Do("send 2 OnClick");
        Assert.True(hurt.hurtObject[0].active);
        Assert.False(whole.hurtObject[0].active);
        Assert.False(enemy.hurtObject[0].active);
        int mp = Castle.playerMp;
        // Tapping an unmarked unit leaves the skill armed (SkillType still 2) and spends no mana
        // beyond 2 points of slack.
        Tap(whole.transform.position);
        Assert.Equal(2, Pgm.SkillType);
        Assert.InRange(Castle.playerMp, mp, mp + 2);
        // Arming another skill drops the first one's markers; a castle is never a target.
        TestGame.Do("send 3 OnClick");
        Assert.False(hurt.hurtObject[0].active);
        Assert.True(enemy.hurtObject[0].active);
        // The enemy castle has no first marker object at all, so it can never be marked.
        Assert.Null(Init.enemyCastle.GetComponent<EnemyAI>().hurtObject[0]);

        // Copy: only own units whose half max hp the mana can pay.
        Battle(Elves);
        Buy(5);
        // With 50 mana, these asserts show the peasant can be copied and the near unit cannot.
        Castle.playerMp = 50;
        EnemyAI peasant = Unit(Init.ElvesPrefab[0], 0, 300), near = Unit(Init.ElvesPrefab[1], 0, 400);
        TestGame.Do("send 5 OnClick");
        Assert.True(peasant.hurtObject[0].active);
        Assert.False(near.hurtObject[0].active);

        // Trap: a trapped enemy is not trapped twice.
        Battle(Orcs);
        Buy(6);
        EnemyAI free = Unit(Init.HumanPrefab[1], 1, 500), caught = Unit(Init.HumanPrefab[1], 1, 600);
        // sethurt(6, 0) traps this enemy beforehand, so only the free one is marked.
        caught.sethurt(6, 0);
        TestGame.Do("send 6 OnClick");
        Assert.True(free.hurtObject[0].active);
        Assert.False(caught.hurtObject[0].active);
    }

    [Fact]
    public void AreaSkillsFreezeStrikeAndPoisonOnlyTheEnemiesInTheirRadius()
    {
        Battle(Human);
        Buy(8);
        // Enemies stand at 500 and 1000; the own unit at 450 is inside the radius but on the
        // player's side.
        EnemyAI near = Unit(Init.HumanPrefab[1], 1, 500), far = Unit(Init.HumanPrefab[1], 1, 1000), own = Unit(Init.HumanPrefab[1], 0, 450);
        TestGame.Do("send 8 OnClick");
        // The tap centres the area on the near enemy. Icon 3 shows only on that enemy and is gone
        // after 6 seconds.
        Tap(new Vector3(500, 100, 1));
        Assert.True(Shows(near, 3));
        Assert.False(Shows(far, 3));
        Assert.False(Shows(own, 3));
        TestGame.Do("run 6");
        Assert.False(Shows(near, 3));

        // Arrows strike where the lane is tapped; the call puts a golem of the player's side there.
        Battle(Elves);
        Buy(2, 9);
        EnemyAI target = Unit(Init.HumanPrefab[3], 1, 500);
        TestGame.Do("send 2 OnClick");
        Tap(target.transform.position);
        // Arrows take 120 hp off the target.
        Assert.Equal(target.maxHp - 120, target.curHp);
        TestGame.Do("send 9 OnClick");
        Tap(new Vector3(300, 100, 1));
        // The golem appears at the tapped point on the player's side.
        Assert.Equal(0, TestGame.Find("ElvesGolem").GetComponent<EnemyAI>().froceID);

        Battle(Orcs);
        Buy(4);
        // An own unit stands 20 units from the enemy to check that the poison spares it.
        EnemyAI enemy = Unit(Init.HumanPrefab[3], 1, 500), friend = Unit(Init.OrcsPrefab[3], 0, 480);
        TestGame.Do("send 4 OnClick");
        Tap(enemy.transform.position);
        // Trace: 370 hp on cast and 310 two seconds later. Five seconds on, the damage has
        // stopped, so 3 more seconds change nothing and no skill object remains.
        Assert.Equal(370, enemy.curHp);
        TestGame.Do("run 2");
        Assert.Equal(310, enemy.curHp);
        TestGame.Do("run 5");
        int left = enemy.curHp;
        TestGame.Do("run 3");
        Assert.Equal(left, enemy.curHp);
        Assert.Equal(0, Count<PlayerSkillAI>());
        Assert.Equal(friend.maxHp, friend.curHp);
    }

    [Fact]
    public void SacrificeTradesAnOwnUnitForManaAndCopyAddsAFullUnitOfThePlayersSide()
    {
        Battle(Orcs);
        Buy(8);
        EnemyAI own = Unit(Init.OrcsPrefab[3], 0, 300);
        int mp = Castle.playerMp;
        TestGame.Do("send 8 OnClick");
        Tap(own.transform.position);
        // Sacrifice returns half the unit's max hp, using integer division, against the cast
        // price; for example, a unit with 301 max hp returns 150.
        Assert.InRange(Castle.playerMp, mp - Pgm.skillMakePrice[8] + own.maxHp / 2, mp - Pgm.skillMakePrice[8] + own.maxHp / 2 + 2);
        TestGame.Do("run 1");
        // Unity's overloaded equality makes a destroyed unit compare equal to null.
        Assert.True(own == null);

        Battle(Elves);
        Buy(5);
        EnemyAI unit = Unit(Init.ElvesPrefab[1], 0, 300);
        // The original is hurt, yet the charge uses its max hp and the copy comes at full hp.
        unit.curHp = 50;
        mp = Castle.playerMp;
        TestGame.Do("send 5 OnClick");
        Tap(unit.transform.position);
        Assert.InRange(Castle.playerMp, mp - unit.maxHp / 2, mp - unit.maxHp / 2 + 2);
        // Single throws unless exactly one other ElvesNear exists, so this also proves only one
        // copy was made.
        EnemyAI copy = Engine.SceneObjects.Select(g => g.GetComponent<EnemyAI>()).Single(e => e != null && e.name == "ElvesNear" && e != unit);
        Assert.Equal(0, copy.froceID);
        Assert.Equal(copy.maxHp, copy.curHp);
    }

    [Fact]
    public void TargetedItemsCoolDownAfterUseAndIgnoreTapsBeyondTheFog()
    {
        Battle(Human);
        GlobalGameDate.StoneCount = 2;
        GlobalGameDate.IceDiskCount = 1;
        TestGame.Do("send ButtonItem2 OnClick");
        // A tap at x 1500 is ignored: the stone stays armed and none is spent.
        Tap(new Vector3(1500, 100, 1));
        Assert.Equal(1, GameRunSkill.isShowSkill);
        Assert.Equal(2, GlobalGameDate.StoneCount);
        Tap(new Vector3(400, 100, 1));
        Assert.Equal(1, GlobalGameDate.StoneCount);
        EnemyAI golem = TestGame.Find("StoneGolem").GetComponent<EnemyAI>();
        Assert.Equal(0, golem.froceID);
        TestGame.Do("run 1");
        // The summoned golem has walked right within one second.
        Assert.True(golem.transform.position.x > 400);
        TestGame.Do("send ButtonItem2 OnClick");
        // While cooling down the button does not arm; 10 seconds later it does.
        Assert.Equal(0, GameRunSkill.isShowSkill);
        TestGame.Do("run 10", "send ButtonItem2 OnClick");
        Assert.Equal(1, GameRunSkill.isShowSkill);

        // Ice: freezes the enemies where it falls.
        EnemyAI enemy = Unit(Init.HumanPrefab[1], 1, 600);
        TestGame.Do("send ButtonItem4 OnClick");
        // The ice item is used up and the enemy gets icon 3.
        Tap(enemy.transform.position);
        Assert.Equal(0, GlobalGameDate.IceDiskCount);
        Assert.True(Shows(enemy, 3));
    }

    [Fact]
    public void LevelOneCapsTheSpeedAtTwoAndLevelThirteenRefusesIt()
    {
        // On level 1 speed goes 1, 2, then back to 1. On level 13 it stays at 1 and a confirm
        // dialog opens.
        Battle(Human, 1);
        TestGame.Do("send ButtonSpeed OnClick");
        Assert.Equal(2, EnemyAI.gamespeed);
        TestGame.Do("send ButtonSpeed OnClick");
        Assert.Equal(1, EnemyAI.gamespeed);
        Battle(Human, 13);
        TestGame.Do("send ButtonSpeed OnClick");
        Assert.Equal(1, EnemyAI.gamespeed);
        Assert.NotNull(TestGame.Find("SureDialog"));
    }

    [Fact]
    public void WeatherObjectsTakeTheirVariantsInTurn()
    {
        Battle(Human);
        WeatherSystem weather = Camera.main.GetComponent<WeatherSystem>();
        // Six leaf objects run through five animations and wrap to the first; four clouds, with
        // the second pinned, give a different order.
        Assert.Equal("animation,animation-copy,animation-copy2,animation-copy3,animation-copy4,animation", Variants(weather.TreeLeafObject, 6, false));
        Assert.Equal("animation-copy,animation,animation-copy2,animation-copy3", Variants(weather.DarkCloudObject, 4, true));
    }

    /// <summary>The animations of n weather objects made one after another; pinned: the first is the
    /// one tied to the camera (setState).</summary>
    static string Variants(GameObject prefab, int n, bool pinned)
    {
        var names = new System.Collections.Generic.List<string>();
        for (int i = 0; i < n; i++)
        {
            GameObject g = (GameObject)Object.Instantiate(prefab);
            WeatherSystemObject w = g.GetComponent<WeatherSystemObject>();
            w.RunTime = 100;
            // Only the object at index 1 (the second made) gets setState, and only when pinned.
            w.setState = pinned && i == 1;
            // A short run lets each object pick its animation before track 0 is read.
            TestGame.Do("run 0.04");
            names.Add(g.GetComponent<SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
        }
        return string.Join(",", names);
    }
}
