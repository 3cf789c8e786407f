/*
 * Drives whole battles through TestGame command strings (run, send, drag, tap, key), then checks
 * the game's static state and the scene objects. Each test begins with TestGame.Start. Battle
 * jumps straight to a level's loading scene with the level, AI level and enemy race already
 * chosen. FromLevelMap instead clicks through the menus. Small helpers find castles, units and
 * labels by object name, and Place drops extra units of a chosen prefab and side onto the lane.
 * Several tests then overwrite fields on live components, such as income rates, attack values or
 * the win and loss rules, so that one rule alone decides what is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13, 14, 18..21 (the battle from start to win or loss) and the rules they rest on.</summary>
public class BattleTests
{
    /// <summary>A new run straight into the battle of that level (the menu steps skipped).</summary>
    static void Battle(int level, int aiLevel = 1, int enemyRace = 0)
    {
        TestGame.Start();
        // The choices are static fields, so they are set before the loading scene is asked for.
        // LoadLevel only records the level for the end of the frame, and run 1 lets that frame
        // pass.
        GUIControler.GameSelectLevel = level;
        GameManager.EnenmyAILevel = aiLevel;
        GameManager.PlayerSelectForce = 0;
        GameManager.EnenmySelectForce = enemyRace;
        Application.LoadLevel("loading");
        TestGame.Do("run 1");
    }

    /// <summary>The menu path a player takes to level 1 of the first chapter on save slot 2 (normal).</summary>
    static void FromLevelMap()
    {
        TestGame.Start();
        // The second run 1 lets the map scene appear before its Button1 is pressed; the last run 1
        // in the next line lets the battle load after Start.
        TestGame.Do("run 1", "send GameUI StartGame2", "send Map_select UIButton1Click", "run 1", "send GameUI BigMapLevel Button1");
        TestGame.Do("send Start OnClick", "run 1");
    }

    static CastleAI Castle(string name) { return TestGame.Find(name).GetComponent<CastleAI>(); }
    static EnemyAI Unit(string name) { return TestGame.Find(name).GetComponent<EnemyAI>(); }
    /// <summary>
    /// Every object tagged Player is expected to carry EnemyAI. The result keeps one side (0 for
    /// the player, 1 for the enemy, as the tests use them) and leaves out EnemyID 6.
    /// </summary>
    static EnemyAI[] Units(int side) { return GameObject.FindGameObjectsWithTag("Player").Select(g => g.GetComponent<EnemyAI>()).Where(e => e.froceID == side && e.EnemyID != 6).ToArray(); }
    static string Text(string name) { return TestGame.Find(name).GetComponent<UILabel>().text; }

    /// <summary>A unit of the human prefabs placed on the lane (no path start).</summary>
    static EnemyAI Place(int index, int side, float x)
    {
        initGame init = Camera.main.GetComponent<initGame>();
        // The prefab index picks the unit type: in these tests 1 is a footman and 3 a paladin. The
        // y of 100 and z of 1 put the clone on the lane at the given x.
        GameObject g = (GameObject)Object.Instantiate(init.HumanPrefab[index], new Vector3(x, 100, 1), Quaternion.identity);
        EnemyAI e = g.GetComponent<EnemyAI>();
        e.froceID = side;
        e.IsInitPath = false;
        return e;
    }

    [Fact]
    public void BattleStartsWithCastlesIncomeGoalAndMission()
    {
        // Level 4's enemy plays Elves (EnenmySelectForce 1), as its mission says.
        Battle(4, enemyRace: 1);
        Assert.Equal(600, Unit("PlayerCastle").curHp);
        Assert.Equal(600, Unit("EnemyCastle").curHp);
        // Only a lower bound of 19 is checked for both gold and mana over the ten seconds, not an
        // exact amount.
        int gold = Castle("PlayerCastle").playerGolds, mp = Castle("PlayerCastle").playerMp;
        TestGame.Do("run 10");
        Assert.True(Castle("PlayerCastle").playerGolds >= gold + 19 && Castle("PlayerCastle").playerMp >= mp + 19);
        Assert.Equal(Castle("PlayerCastle").playerGolds.ToString(), Text("GoldsNum"));
        // Level 4's goal label names the 2000 coins, matching the task text that the pause panel
        // shows next.
        Assert.Equal("必要コイン数:2000", Text("TimeShow"));
        TestGame.Do("send ButtonPause OnClick");
        Assert.Equal("金貨2000を収集し精霊の基地を破壊。", Text("TaskDes"));
        // While paused, five seconds of running must leave gold unchanged, so income stops with
        // the pause.
        gold = Castle("PlayerCastle").playerGolds;
        TestGame.Do("run 5");
        Assert.Equal(gold, Castle("PlayerCastle").playerGolds);
        // After resuming, six seconds bring out exactly one enemy unit, whose name starts with
        // Elves, the race picked by enemyRace 1.
        TestGame.Do("send ButtonResume OnClick", "run 6");
        Assert.StartsWith("Elves", Units(1).Single().name);
    }

    [Fact]
    public void SkillButtonsProduceUnitsThatWalkAndFight()
    {
        Battle(1);
        CastleAI castle = Castle("PlayerCastle");
        // Income is zeroed so that every later change of playerGolds comes from button presses;
        // the footman button costs 100.
        castle.GoldPerSecond = castle.GoldPerPeasant = 0;
        int gold = castle.playerGolds;
        // Ready-screen boosts of 2 levels: +10% attack for the player's units, -10% for the enemy's.
        ReadyControler.CurAttackLevel = ReadyControler.CurEnemyAttackLevel = 2;
        TestGame.Do("send 1 OnClick");
        Assert.Equal(gold - 100, castle.playerGolds);
        EnemyAI footman = Units(0).Single();
        // 22 is the footman's base attack of 20 raised by 10% for the player's boost of level 2.
        Assert.Equal(22, footman.attack);
        // The press starts a five-second cooldown, compared to one decimal. A second press during
        // it adds no unit.
        Assert.Equal(5f, TestGame.Find("1").GetComponent<UISkillCooling>().now_time, 1);
        TestGame.Do("send 1 OnClick");
        Assert.Single(Units(0));
        // An enemy footman at x 600 for the player's footman to meet.
        EnemyAI enemy = Place(1, 1, 600);
        TestGame.Do("run 6");
        // 18 is the base 20 lowered by 10% by CurEnemyAttackLevel 2. After six seconds the
        // player's footman has passed x 300, both units are hurt, and the cooldown is back at 0.
        Assert.Equal(18, enemy.attack);
        Assert.True(footman.transform.position.x > 300);
        Assert.True(enemy.curHp < enemy.maxHp && footman.curHp < footman.maxHp);
        Assert.Equal(0f, TestGame.Find("1").GetComponent<UISkillCooling>().now_time);

        // A peasant goes to its mine; at the cap of 10, or without the gold, a press changes nothing.
        TestGame.Do("send 0 OnClick", "run 6");
        GoldAI mine = TestGame.Find("PlayerGold").GetComponent<GoldAI>();
        // One peasant is counted at the mine, and the mine reports itself full.
        Assert.Equal(1, mine.PeasantNum);
        Assert.True(mine.goldisfull);
        initGame init = Camera.main.GetComponent<initGame>();
        init.PlayerpeasantNum = 10;
        gold = castle.playerGolds;
        TestGame.Do("send 0 OnClick");
        Assert.Equal(gold, castle.playerGolds);
        // 50 gold is less than the footman's 100, so the press is refused. No gold is taken and no
        // unit appears. GameRun_Group plays the not-enough sound, and the button's skeleton is set
        // to the animation qq100.
        castle.playerGolds = 50;
        int units = Units(0).Length;
        TestGame.Do("send 1 OnClick");
        Assert.Equal(50, castle.playerGolds);
        Assert.Equal(units, Units(0).Length);
        Assert.Equal("NotEnoughEffectSound", TestGame.Find("GameRun_Group").GetComponent<AudioSource>().lastPlayed.name);
        Assert.Equal("qq100", TestGame.Find("1").GetComponentInChildren<SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
    }

    [Fact]
    public void CameraDragsAndJumpsByTheMinimapAndTheFogFollowsTheFrontUnit()
    {
        Battle(1);
        Transform cam = Camera.main.transform;
        // Drags move the camera along world x. After three more long drags it stands at 2000, and
        // the checks expect it no further.
        TestGame.Do("drag 600 200");
        Assert.Equal(800f, cam.position.x, 1);
        TestGame.Do("drag 800 0", "drag 800 0", "drag 800 0");
        Assert.Equal(2000f, cam.position.x, 1);
        // Taps at screen y 440 jump the camera: x 60 puts it at 400, and x 400 puts it at 1200.
        TestGame.Do("tap 60 440");
        Assert.Equal(400f, cam.position.x, 1);
        TestGame.Do("tap 400 440");
        Assert.Equal(1200f, cam.position.x, 1);

        // The fog object MapMiwu is read before units move, so the later check can show that it
        // moved forward.
        float fog = TestGame.Find("MapMiwu").transform.position.x;
        TestGame.Do("send 1 OnClick", "run 20");
        float front = Units(0).Max(u => u.transform.position.x);
        Assert.True(front > 500);
        // The fog sits 295 to 300 ahead of the frontmost player unit, and GamePassMaxDistance
        // trails that unit by at most 1, so both follow the same front.
        Assert.InRange(TestGame.Find("MapMiwu").transform.position.x, front + 295, front + 300);
        Assert.True(TestGame.Find("MapMiwu").transform.position.x > fog);
        Assert.InRange(GameOver.GamePassMaxDistance, front - 1, front);
    }

    [Fact]
    public void PauseResumeRestartAndQuitWithConfirm()
    {
        Battle(1);
        // Escape toggles both the pause flag and the Pause_Group panel. Pause followed by Resume
        // through the buttons ends unpaused, with the panel gone.
        TestGame.Do("key Escape");
        Assert.True(GameManager.isGamePause);
        Assert.NotNull(TestGame.Find("Pause_Group"));
        TestGame.Do("key Escape");
        Assert.False(GameManager.isGamePause);
        Assert.Null(TestGame.Find("Pause_Group"));
        TestGame.Do("send ButtonPause OnClick", "send ButtonResume OnClick");
        Assert.False(GameManager.isGamePause);
        Assert.Null(TestGame.Find("Pause_Group"));

        // Cancel in the restart confirm keeps the battle going. OK ends it as a loss with isReload
        // set.
        TestGame.Do("send ButtonPause OnClick", "send ButtonRestart OnClick", "send Cancel OnClick", "run 1");
        Assert.False(GameOver.IsGameOver);
        TestGame.Do("send ButtonRestart OnClick", "send OK OnClick", "run 1");
        Assert.True(GameManager.isReload && GameOver.IsGameOver && !GameOver.GameOverIsWin);

        // A second battle checks the menu button: its confirm dialog carries the main-screen text,
        // and OK loads uiscene with BigMap1 in it.
        Battle(1);
        TestGame.Do("send ButtonPause OnClick", "send ButtonMenu OnClick");
        Assert.Contains("メイン画面に逃げる", TestGame.Show("SureDialog"));
        TestGame.Do("send OK OnClick", "run 1");
        Assert.Contains("scene loaded: uiscene", TestGame.Output.ToString());
        Assert.NotNull(TestGame.Find("BigMap1"));
    }

    [Fact]
    public void DestroyingTheEnemyCastleWinsAndUnlocksTheNextLevel()
    {
        FromLevelMap();
        // Two peasants are sent 3.5 seconds apart. Then a footman goes out every five seconds, at
        // most 30 times, until the game ends.
        TestGame.Do("send 0 OnClick", "run 3.5", "send 0 OnClick");
        for (int i = 0; i < 30 && !GameOver.IsGameOver; i++) TestGame.Do("send 1 OnClick", "run 5");
        Assert.True(GameOver.IsGameOver && GameOver.GameOverIsWin);
        Assert.Equal(0, Unit("EnemyCastle").curHp);
        TestGame.Do("run 3");
        string result = TestGame.Show("GamePass");
        // The reward of 10 shows as GoldNum and matches DiamondCount. The produced count is read
        // from GameOver itself, so any number passes as long as the label agrees.
        Assert.Contains("GoldNum label=\"10\"", result);
        Assert.Contains("PlayerProduce label=\"" + GameOver.playerProduce + "\"", result);
        Assert.Contains("ScoreNum label=\"", result);
        Assert.Equal(10, GlobalGameDate.DiamondCount);
        Assert.Equal(-1, BigMapControler.CurLockLevel[0]);

        TestGame.Do("send GamePass OnClick", "run 1");
        Assert.Contains("Button1 [UIButtonMessage] sprite=LevelPass", TestGame.Show("BigMap1"));
        // The values are read after TestGame.Restart and after reopening the map. They must still
        // hold: 10 diamonds, and LevelUnLock at 2 for level 1 (index 0) and 1 for level 2.
        TestGame.Restart();
        TestGame.Do("run 1", "send GameUI StartGame2");
        Assert.Equal("GlobalGameDate.DiamondCount = 10", Commands.Get(new[] { "GlobalGameDate.DiamondCount" }));
        Assert.Equal(2, BigMapControler.LevelUnLock[0, 0]);
        Assert.Equal(1, BigMapControler.LevelUnLock[0, 1]);
    }

    /// <summary>The fail shop's continue: unpaid to the shop, paid to the ready screen with full boosts.</summary>
    [Theory]
    [InlineData(false, "-> UNPAID", "Shop")]
    [InlineData(true, "-> PAID", "Ready")]
    public void LosingTheOwnCastleShowsTheLossAndTheFailShopsContinueFollowsTheBillingAnswer(bool paid, string answer, string screen)
    {
        Battle(4);
        // The player does nothing but run, so the enemy wins. Any SureDialog that appears is
        // confirmed so the loop can go on, and 30 rounds of ten seconds cap the wait.
        for (int i = 0; i < 30 && !GameOver.IsGameOver; i++)
        {
            TestGame.Do("run 10");
            if (TestGame.Find("SureDialog") != null) TestGame.Do("send OK OnClick");
        }
        Assert.True(GameOver.IsGameOver && !GameOver.GameOverIsWin);
        Assert.Equal(0, Unit("PlayerCastle").curHp);
        TestGame.Do("run 2");
        // After the loss, GamePass plays the fail sound, the census panel is absent and the fail
        // shop is open. A click on GamePass leaves the panel in place.
        Assert.Equal("HumanFail", TestGame.Find("GamePass").GetComponent<AudioSource>().lastPlayed.name);
        Assert.Null(TestGame.Find("GameCensusObject"));
        Assert.NotNull(TestGame.Find("GameFailShop"));
        TestGame.Do("send GamePass OnClick");
        Assert.NotNull(TestGame.Find("GamePass"));
        // Billing.Paid picks the payment's answer and is reset in finally, so a failed step cannot
        // leave later tests with a paid answer.
        Billing.Paid = paid;
        try { TestGame.Do("send ButtonBuy OnClick", "run 1"); }
        finally { Billing.Paid = false; }
        string output = TestGame.Output.ToString();
        // The pay code is requested in both cases. PurchasedAttackLevelNormal[4] becomes 5 only
        // when paid.
        Assert.Contains("billing: pay YOUR_PAYCODE_08", output);
        Assert.Contains(answer, output);
        Assert.Contains("scene loaded: uiscene", output);
        Assert.NotNull(TestGame.Find(screen));
        Assert.Equal(paid ? 5 : 0, ReadyControler.PurchasedAttackLevelNormal[4]);
    }

    /// <summary>Each case sets up one branch of GameOver.Update: the level's rule and parameter, the
    /// loss rule and parameter, what happened, and whether the end is a win.</summary>
    [Theory]
    [InlineData(0, 0, 0, 0, "bothCastles", true)]
    [InlineData(0, 0, 1, 500, "enemyNear", false)]
    [InlineData(0, 0, 0, 0, "forced", false)]
    [InlineData(1, 3, 0, 0, "none", true)]
    [InlineData(2, 400, 0, 0, "gold", true)]
    [InlineData(3, 100, 0, 0, "mana", true)]
    [InlineData(5, 3, 0, 0, "kills", true)]
    [InlineData(6, 1500, 0, 0, "distance", true)]
    [InlineData(6, 1500, 4, 3, "none", false)]
    [InlineData(7, 2, 0, 0, "traps", true)]
    public void GameEndsByTheLevelsWinAndLossRules(int passType, int passParameter, int overType, int overParameter, string happened, bool win)
    {
        // Level 8 only provides the scene: its rules are overwritten on the GameOver component.
        // run 1 then confirms that nothing has ended before the one event of the case is set.
        Battle(8);
        GameOver over = Camera.main.GetComponent<GameOver>();
        over.GamePassStype = passType;
        over.GamePassParameter = passParameter;
        over.GameOverStype = overType;
        over.GameOverParameter = overParameter;
        TestGame.Do("run 1");
        Assert.False(GameOver.IsGameOver);
        // Each event meets its parameter exactly: 400 gold for 400, 100 mana for 100, 3 kills for
        // 3, 2 traps for 2, and 1500 distance for 1500. A min distance of 400 against a loss
        // parameter of 500 loses. The cases with none end on the rules alone: a win under pass
        // rule 1, a loss under loss rule 4.
        switch (happened)
        {
            case "bothCastles": Unit("EnemyCastle").curHp = 0; Unit("PlayerCastle").curHp = 0; break;
            case "enemyNear": GameOver.GamePassMinDistance = 400; break;
            case "forced": GameOver.GameOverNow = true; break;
            case "gold": Castle("PlayerCastle").playerGolds = 400; break;
            case "mana": Castle("PlayerCastle").playerMp = 100; break;
            case "kills": GameOver.playerkill = 3; break;
            case "distance": GameOver.GamePassMaxDistance = 1500; break;
            case "traps": GameOver.PlayerTrapEnemyNum = 2; break;
        }
        // Four seconds give the game time to end and to show GamePass.
        TestGame.Do("run 4");
        Assert.True(GameOver.IsGameOver);
        Assert.Equal(win, GameOver.GameOverIsWin);
        Assert.NotNull(TestGame.Find("GamePass"));
    }

    [Theory]
    [InlineData(4, 1, 245, 0, -4)]
    [InlineData(4, 2, 470, 0, -4)]
    [InlineData(4, 0, 0, 0, -4)]
    [InlineData(33, 2, 995, 0, 0)]
    [InlineData(10, 1, 395, 1, -10)]
    public void ResultScreenScoresAndUnlocksTheNextLevel(int level, int aiLevel, int score, int chapterOpened, int curLock)
    {
        // All tallies are fixed before ShowGamePass, so only the level and the AI level change the
        // score. Level 4 gives 245 on AI 1, 470 on AI 2 and 0 on AI 0, level 33 on AI 2 gives 995,
        // and level 10 on AI 1 gives 395.
        Battle(level, aiLevel);
        // Index 9 is level 10, since index 0 is level 1. With it unlocked, the win opens the next
        // chapter: BigLevelUnLock[1] and that chapter's first level become 1.
        if (level == 10) BigMapControler.LevelUnLock[0, 9] = 1;
        GameOver.GameTime = 100;
        GameOver.playerProduce = 10;
        GameOver.playerkill = 20;
        GameOver.enemykill = 5;
        GameOver.UseGoods = 1;
        GameOver.GameOverIsWin = true;
        Camera.main.GetComponent<GameManager>().ShowGamePass();
        TestGame.Do("run 1");
        Assert.Equal(score.ToString(), TestGame.Find("GamePass").GetComponentsInChildren<UILabel>(true).Single(l => l.name == "ScoreNum").text);
        Assert.Equal(score, GlobalGameDate.ScoreCount);
        Assert.Equal(curLock, BigMapControler.CurLockLevel[0]);
        Assert.Equal(chapterOpened, BigMapControler.BigLevelUnLock[1]);
        Assert.Equal(chapterOpened, BigMapControler.LevelUnLock[1, 0]);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LevelThreeWinNoticeReturnsToTheMapWithTheNextChaptersOpenAndALossOpensNone(bool win)
    {
        Battle(3);
        // A loss draws above 10, so no fail shop opens over the banner.
        if (win) GameOver.GamePassMaxDistance = 2000; else { GameOver.GameOverNow = true; Engine.Rng = new HighDraws(); }
        TestGame.Do("run 5", "send GamePass OnClick");
        // Only the win shows a notice that needs OK. The win returns to BigMap1 with chapters 2
        // and 3 at 2. The loss goes to Shop and leaves both at 0.
        if (win) TestGame.Do("send OK OnClick");
        TestGame.Do("run 1");
        Assert.NotNull(TestGame.Find(win ? "BigMap1" : "Shop"));
        Assert.Equal(win ? new[] { 2, 2 } : new[] { 0, 0 }, new[] { BigMapControler.BigLevelUnLock[1], BigMapControler.BigLevelUnLock[2] });
    }

    class HighDraws : System.Random
    {
        /// <summary>
        /// Every integer draw gives max - 1, the highest value Random.Range can return, since its
        /// upper bound is excluded.
        /// </summary>
        public override int Next(int min, int max) { return max - 1; }
    }

    [Fact]
    public void HitsFollowTheDamageRule()
    {
        Battle(1);
        // A footman at 500 and a paladin at 540 are close enough that each lands exactly one hit
        // within 1.3 seconds.
        EnemyAI footman = Place(1, 0, 500), paladin = Place(3, 1, 540), castle = Unit("EnemyCastle");
        TestGame.Do("run 1.3");
        // Footman 20 against defence 5: 15 a hit; paladin 35 against defence 2: 33 a hit.
        Assert.Equal(paladin.maxHp - 15, paladin.curHp);
        Assert.Equal(footman.maxHp - 33, footman.curHp);

        // After sethurt(2, 5) and two more seconds, the paladin is still just 15 down and
        // isBeAttacked is false.
        paladin.sethurt(2, 5);
        TestGame.Do("run 2");
        Assert.Equal(paladin.maxHp - 15, paladin.curHp);
        Assert.False(paladin.isBeAttacked());

        // Attack 2 against defence 5 takes nothing off the paladin, while attack 500 drops the
        // footman to 0. That counts one enemykill, and one second later the object reads as null.
        footman.attack = 2;
        paladin.attack = 500;
        TestGame.Do("run 6");
        Assert.Equal(0, footman.curHp);
        Assert.Equal(1, GameOver.enemykill);
        Assert.Equal(paladin.maxHp - 15, paladin.curHp);
        TestGame.Do("run 1");
        Assert.True(footman == null);

        // The enemy castle at 10 hp, moved to x 700 beside a new footman at 680, falls to 0. It
        // stays an object and does not add to playerkill.
        castle.curHp = 10;
        castle.transform.position = new Vector3(700, 120, 2);
        EnemyAI hitter = Place(1, 0, 680);
        TestGame.Do("run 2");
        Assert.Equal(0, castle.curHp);
        Assert.True(castle != null);
        Assert.Equal(0, GameOver.playerkill);
    }
}
