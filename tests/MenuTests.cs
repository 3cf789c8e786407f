/*
 * Drives the menu scene through TestGame script lines such as "run 1" and "send Name Message",
 * then checks static game fields, PlayerPrefs, dialog text and the rendered tree or output log
 * that TestGame exposes. Menu, NewGame and SaveSlot1 build the starting states, and most tests
 * then set static fields directly to stage the case before clicking on. Each test starts from
 * TestGame.Start, either directly or through Menu, because the game keeps its progress in static
 * fields and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu jobs (1..7, 12, 23) through the host's uiscene, then the save model and the dialog.</summary>
public class MenuTests
{
    static void Run(params string[] lines) { TestGame.Do(lines); }

    static GameObject Find(string name) { return TestGame.Find(name); }

    /// <summary>
    /// Find returns null for an object that is absent, as the Assert.Null checks below rely on, so
    /// asking for a dialog that is not open throws a NullReferenceException instead of failing an
    /// assertion. The delete confirmation lives under DeleteDialog, not the default SureDialog.
    /// </summary>
    static DialogText Dialog(string name = "SureDialog") { return Find(name).GetComponent<DialogText>(); }

    /// <summary>A new run with these crystals saved, at the main menu.</summary>
    static void Menu(int crystals)
    {
        TestGame.Start();
        // The crystals go into PlayerPrefs before "run 1" so the menu reads them on start; the
        // shop and ready tests read the same key back to check that purchases were persisted.
        PlayerPrefs.SetInt(GlobalGameDate.DiamondIndex, crystals);
        Run("run 1");
    }

    /// <summary>A new run with these crystals, slot 1 opened on easy: the map select.</summary>
    static void NewGame(int crystals = 0)
    {
        Menu(crystals);
        Run("send ButtonStart OnClick", "send NewSaveButton1 OnClick", "run 0.2");
    }

    /// <summary>Slot 1 saved with these crystals and the first levels of chapter 1 cleared.</summary>
    static void SaveSlot1(int crystals, int cleared)
    {
        // The record is initialised first, the statics are set, then SaveRecord stores them under
        // slot 1's name. The value 2 marks a cleared level (1 is open but not won, 0 is locked),
        // so SaveSlot1(40, 3) gives LevelUnLock[0,0..2] = 2, which the slot shows as level "3".
        RecordGameDate.InitSaveGame(RecordGameDate.GameName1);
        GlobalGameDate.DiamondCount = crystals;
        for (int j = 0; j < cleared; j++) BigMapControler.LevelUnLock[0, j] = 2;
        RecordGameDate.SaveRecord(RecordGameDate.GameName1);
    }

    [Fact]
    public void EscapeOnTheMainMenuAsksAndOkQuits()
    {
        Menu(0);
        Assert.True(Find("GameAudioBg").GetComponent<AudioSource>().isPlaying);
        Run("key Escape");
        // DilaTextType 1 identifies the quit prompt; the shop test uses other type numbers for its
        // purchase confirmations.
        Assert.Equal(1, Dialog().DilaTextType);
        Assert.Equal("ゲームを終了しますか？", Dialog().textlabel.text);
        Run("send OK OnClick");
        // The quit is checked twice, through the engine flag and through the log line.
        Assert.True(Engine.QuitRequested);
        Assert.Contains("application quit", TestGame.Output.ToString());
    }

    [Fact]
    public void SavedMusicSwitchOffStartsTheMenuSilent()
    {
        TestGame.Start();
        // The switch is stored before the scene runs, so the menu starts silent and shows the same
        // off sprite that the toggle test expects.
        PlayerPrefs.SetInt("MMMusicOn", 0);
        Run("run 1");
        Assert.False(Find("GameAudioBg").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("GameMusic sprite=uigamerunmusic2", TestGame.Show("Main_menu"));
    }

    [Fact]
    public void SlotShowsItsRecordAndIsDeletedOnlyAfterOk()
    {
        TestGame.Start();
        SaveSlot1(40, 3);
        Run("run 1", "send ButtonStart OnClick");
        string slot = TestGame.Show("SaveButton1");
        Assert.Contains("SaveButton1Golds label=\"40\"", slot);
        Assert.Contains("SaveButton1Level label=\"3\"", slot);
        Run("send DelectButton1 OnClick");
        Assert.Equal("アーカイブを削除しますか？", Dialog("DeleteDialog").textlabel.text);
        // Cancel keeps the record. Only the second delete, confirmed with OK, removes the
        // PlayerPrefs key and swaps SaveButton1 for an empty NewSaveButton1.
        Run("send Cancel OnClick", "send DelectButton1 OnClick", "send OK OnClick");
        Assert.False(PlayerPrefs.HasKey(RecordGameDate.GameName1));
        Assert.NotNull(Find("NewSaveButton1"));
        Assert.Null(Find("SaveButton1"));
        Run("send UIButtonBack OnClick");
        Assert.NotNull(Find("MainStart"));
    }

    [Fact]
    public void SlotOpensByDifficultyHardWaitsAndMaintenanceRefuses()
    {
        Menu(0);
        Run("send ButtonStart OnClick", "send NewSaveButton3 OnClick");
        // The third slot is refused while locked and shows a dialog instead of the map select.
        Assert.Equal("“普通模式”通关后解锁!", Dialog().textlabel.text);
        // With isLockGame set, even the open second slot is refused with a different text.
        PHPServerForPay.isLockGame = true;
        Run("send OK OnClick", "send NewSaveButton2 OnClick");
        Assert.Equal("系统正在维护，请稍后再试!", Dialog().textlabel.text);
        PHPServerForPay.isLockGame = false;
        Run("send OK OnClick", "send NewSaveButton2 OnClick");
        Assert.NotNull(Find("Map_select"));
        // The second slot sets enemy AI level 1 and becomes the record name for the new game.
        Assert.Equal(1, GameManager.EnenmyAILevel);
        Assert.Equal(RecordGameDate.GameName2, RecordGameDate.NewGameName);
    }

    [Fact]
    public void MapSelectRefusesALockedChapterAndOpensTheFirst()
    {
        NewGame(25);
        Assert.Contains("GoldsShow label=\"25\"", TestGame.Show("Map_select"));
        // With a fresh save, chapter 2's button starts locked, and clicking it only shows the
        // unlock condition.
        Assert.True(Find("uibutton2").GetComponent<UIAnimationLockButton>().isLock);
        Run("send Chapter2 OnClick");
        Assert.Equal("第一章の第3ステージをクリアしてからアンロック", Dialog().textlabel.text);
        Run("send OK OnClick", "send Chapter1 OnClick");
        // The chapter map appears only after time passes, not on the click itself.
        Assert.Null(Find("BigMap1"));
        Run("run 1");
        Assert.NotNull(Find("BigMap1"));
        Assert.Equal(0, GameManager.PlayerSelectForce);
    }

    [Fact]
    public void FinishedChapterPlaysTheNextChaptersUnlock()
    {
        TestGame.Start();
        RecordGameDate.InitSaveGame(RecordGameDate.GameName1);
        // CurLockLevel 10 and BigLevelUnLock[1] = 1 are saved as a finished chapter whose next
        // chapter is waiting. Loading the slot and running 2 seconds moves them to 11 and 2 and
        // unlocks the chapter 2 button.
        BigMapControler.CurLockLevel[0] = 10;
        BigMapControler.BigLevelUnLock[1] = 1;
        RecordGameDate.SaveRecord(RecordGameDate.GameName1);
        Run("run 1", "send ButtonStart OnClick", "send SaveButton1 OnClick", "run 2");
        Assert.Equal(11, BigMapControler.CurLockLevel[0]);
        Assert.Equal(2, BigMapControler.BigLevelUnLock[1]);
        Assert.False(Find("uibutton2").GetComponent<UIAnimationLockButton>().isLock);
    }

    [Fact]
    public void LevelMapOpensTheReadyScreenOnlyForAnOpenLevel()
    {
        NewGame();
        Run("send Chapter1 OnClick", "run 1");
        // In a fresh save only level 1 is open. Button2 shows the lock sprite and its click opens
        // nothing, while Button1 opens Ready and sets GameSelectLevel to 1.
        Assert.Contains("Button2 [UIButtonMessage] sprite=LevelLock", TestGame.Show("BigMap1"));
        Run("send Button2 OnClick");
        Assert.Null(Find("Ready"));
        Run("send Button1 OnClick");
        Assert.NotNull(Find("Ready"));
        Assert.Equal(1, GUIControler.GameSelectLevel);
        Assert.True(GameManager.PlayerSelectForce2);
    }

    [Theory]
    [InlineData(4, 0, 4)]
    [InlineData(10, -1, 10)]
    public void WinOpensTheNextLevelUnlessAChestGatesIt(int cleared, int next, int current)
    {
        NewGame();
        // Levels 0..cleared-1 are marked open (1), and a negative CurLockLevel stages a just-won
        // level. Opening the chapter replays it: for (4, 0, 4), LevelUnLock[0,3] becomes 2,
        // LevelUnLock[0,4] stays 0 because Baoxiang1 guards it, and CurLockLevel becomes 4. The
        // value -1 for next skips the check of the following level.
        for (int j = 0; j < cleared; j++) BigMapControler.LevelUnLock[0, j] = 1;
        BigMapControler.CurLockLevel[0] = -cleared;
        Run("send Chapter1 OnClick", "run 1");
        Assert.Equal(2, BigMapControler.LevelUnLock[0, cleared - 1]);
        if (next >= 0) Assert.Equal(next, BigMapControler.LevelUnLock[0, cleared]);
        Assert.Equal(current, BigMapControler.CurLockLevel[0]);
    }

    [Theory]
    [InlineData("Baoxiang1", 0, 3)]
    [InlineData("Baoxiang7", 2, 4)]
    public void ChestWigglesUntilItsLevelIsClearedThenOpensTheNext(string chest, int chapter, int level)
    {
        NewGame();
        BigMapControler.LevelUnLock[chapter, level] = 1;
        // "send GameUI NewGame" + (chapter + 1) opens that chapter's map directly. Baoxiang1 sits
        // after chapter 0 level 3, and Baoxiang7 after chapter 2 level 4.
        Run("send GameUI NewGame" + (chapter + 1), "run 0.2", "send " + chest + " OnClick");
        // While its level is only open (1), the chest plays Stand and leaves the next level
        // locked.
        Assert.Equal("Stand", Find(chest).GetComponentInChildren<SkeletonAnimation>().state.GetCurrent(0).Animation.Name);
        Assert.Equal(0, BigMapControler.LevelUnLock[chapter, level + 1]);
        BigMapControler.LevelUnLock[chapter, level] = 2;
        Run("run 1", "send " + chest + " OnClick", "run 1");
        Assert.Null(Find(chest));
        Assert.NotNull(Find("Reward"));
        Assert.Equal(1, BigMapControler.LevelUnLock[chapter, level + 1]);
        // The key is built by string concatenation, so Baoxiang1 writes "Game1Level" + 0 + 4,
        // which gives "Game1Level04". The map buttons count from 1, so level index 4 is Button5.
        Assert.Equal(1, PlayerPrefs.GetInt("Game1Level" + chapter + (level + 1)));
        Assert.Contains("Button" + (level + 2) + " [UIButtonMessage] sprite=LevelOpen", TestGame.Show("BigMap" + (chapter + 1)));
    }

    [Fact]
    public void ReadyScreenBuysAfterConfirmRefusesAndStartSavesTheWallet()
    {
        NewGame(100);
        // The scene builder is replaced with a no-op, so Start only logs the loading scene and
        // does not build it.
        Engine.SceneBuilder = name => { };
        Run("send Chapter1 OnClick", "run 1", "send Button1 OnClick", "send Good1 OnClick", "send OK OnClick");
        // Good1 costs 70 of the 100 crystals, and the purchase is written to PlayerPrefs at once
        // (30).
        Assert.Equal(1, GlobalGameDate.StoneCount);
        Assert.Equal(30, PlayerPrefs.GetInt(GlobalGameDate.DiamondIndex));
        Run("send Buy1 OnClick");
        Assert.Equal("軍攻撃+5%，購入しますか？", Dialog().textlabel.text);
        Run("send OK OnClick");
        // Buy1 costs 15 (30 to 15), raises the easy attack level for level 1, and switches Buy1's
        // sprite to the next tier.
        Assert.Equal(15, GlobalGameDate.DiamondCount);
        Assert.Equal(1, ReadyControler.PurchasedAttackLevelEasy[1]);
        Assert.Contains("Buy1Sprite0 sprite=readybuylevel2", TestGame.Show("Ready"));
        Run("send Good2 OnClick");
        Assert.Equal("水晶が足りません！", Dialog().textlabel.text);
        // Forcing CurAttackLevel to 5 makes the next Buy1 hit the maximum-level refusal.
        ReadyControler.CurAttackLevel = 5;
        Run("send OK OnClick", "send Buy1 OnClick");
        Assert.Equal("最高に達している！", Dialog().textlabel.text);
        Run("send OK OnClick", "send Start OnClick");
        // After Start, PlayerPrefs holds the wallet of 15.
        Assert.Equal(15, PlayerPrefs.GetInt(GlobalGameDate.DiamondIndex));
        Assert.Contains("scene loaded: loading", TestGame.Output.ToString());
    }

    /// <summary>The shop's boosts in Price order; the counter each adds to.</summary>
    static int Boost(int i)
    {
        // Builds a fresh array from the current static values on each call. Index i matches
        // Price[i], so Boost(3) reads L, the heavy armor counter that the armor and network tests
        // also use.
        return new[] { GlobalGameDate.StoneCount, GlobalGameDate.FireCount, GlobalGameDate.GoldCount, GlobalGameDate.L, GlobalGameDate.IceDiskCount, GlobalGameDate.FireDiskCount }[i];
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 3)]
    [InlineData(3, 4)]
    [InlineData(4, 5)]
    [InlineData(5, 9)]
    [InlineData(6, 10)]
    public void ShopBuysTheSelectedBoostAfterConfirm(int boost, int type)
    {
        Menu(1000);
        Run("send UIButtonShop OnClick", "run 0.2");
        // Boost 1 is already selected when the shop opens, so only the other boosts click their
        // Skill button and wait.
        if (boost > 1) Run("send Skill" + boost + " OnClick", "run 1");
        Run("send Buy OnClick");
        Assert.Equal(type, Dialog().DilaTextType);
        Run("send OK OnClick");
        // The expected wallet comes from the shop's own price table, so the test follows that
        // table: 1000 - Price[boost - 1] must appear both in memory and in PlayerPrefs.
        int price = GameShopControler.Price[boost - 1];
        Assert.Equal(1000 - price, GlobalGameDate.DiamondCount);
        Assert.Equal(1, Boost(boost - 1));
        Assert.Equal(1000 - price, PlayerPrefs.GetInt(GlobalGameDate.DiamondIndex));
        Assert.Contains("analytics", TestGame.Output.ToString());
    }

    [Fact]
    public void ShopSellsHeavyArmorOnceAndRefusesWithoutCrystals()
    {
        Menu(400);
        Run("send UIButtonShop OnClick", "run 0.2", "send Skill4 OnClick", "run 1");
        UIAnimationLockButton armor = Find("uibutton4").GetComponent<UIAnimationLockButton>();
        // Buying the heavy armor takes 400 down to 40, so its price is 360, and it unlocks the
        // uibutton4 lock animation after a short run.
        Assert.True(armor.isLock);
        Run("send Buy OnClick", "send OK OnClick", "run 0.1");
        Assert.False(armor.isLock);
        Run("send Buy OnClick");
        Assert.Equal("購入済！", Dialog().textlabel.text);
        Run("send OK OnClick", "send Skill2 OnClick", "run 1", "send Buy OnClick");
        // With 40 crystals left, Skill2 is refused, and BuyGold then opens the Charge panel.
        Assert.Equal("水晶が足りません！", Dialog().textlabel.text);
        Assert.Equal(40, GlobalGameDate.DiamondCount);
        Run("send OK OnClick", "send BuyGold OnClick");
        Assert.NotNull(Find("Charge"));
    }

    [Fact]
    public void MenuSwitchesTurnMusicSoundAndMinimapOff()
    {
        Menu(0);
        AudioSource music = Find("GameAudioBg").GetComponent<AudioSource>();
        // Each switch is clicked once to turn it off, and GameMusic is clicked again below to show
        // that the toggle restarts the music.
        Run("send GameMusic OnClick", "send GameEffect OnClick", "send GameMap OnClick");
        Assert.False(music.isPlaying);
        Assert.False(GameMusicAudioContronler.isEffectOn);
        Assert.False(GUIControler.IsOpenGameMap);
        string menu = TestGame.Show("Main_menu");
        Assert.Contains("GameMusic sprite=uigamerunmusic2", menu);
        Assert.Contains("GameEffect sprite=uigameruneffect2", menu);
        Assert.Contains("GameMap sprite=GameMap2", menu);
        Run("send GameMusic OnClick");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void NetworkPlayNeedsHeavyArmorForTheArmouredRace()
    {
        Menu(0);
        // With PlayerSelectForce2 set, Play is refused until L is at least 1; after that it opens
        // Ready on a challenge level between 31 and 36.
        GameManager.PlayerSelectForce2 = true;
        Run("send ButtonNetWork OnClick", "send Play OnClick");
        Assert.Equal("重装の鎧を購入する必要があります！", Dialog().textlabel.text);
        GlobalGameDate.L = 1;
        Run("send OK OnClick", "send Play OnClick");
        Assert.NotNull(Find("Ready"));
        // A challenge level; its win counts, completes the Elves' daily task and returns here.
        int level = GUIControler.GameSelectLevel, ai = GameManager.EnenmyAILevel;
        Assert.InRange(level, 31, 36);
        Run("send Start OnClick", "send ButtonPause OnClick");
        Assert.Equal("敵の基地を破壊！", Find("TaskDes").GetComponent<UILabel>().text);
        // Stages slot 0 tracking TaskID1, with PlayerSelectForce 2, before the castle is destroyed
        // by setting its hp to 0.
        GameManager.PlayerSelectForce = 2;
        GameTaskControler.CurTask[0] = GameTaskControler.TaskID1;
        GameTaskControler.CurTaskID = 1;
        Run("send ButtonResume OnClick");
        Find("EnemyCastle").GetComponent<EnemyAI>().curHp = 0;
        Run("run 5");
        // The challenge score array is indexed by the AI level (0 to 2) that was chosen when Play
        // was pressed. CurTaskState 1 means completed but not yet claimed; the task test shows 2
        // after a claim.
        Assert.Equal(1, new[] { GameScoreControler.EasyChallengeScore, GameScoreControler.NormalChallengeScore, GameScoreControler.HardChallengeScore }[ai]);
        Assert.Equal(1, GameTaskControler.CurTaskState[0]);
        Run("send GamePass OnClick", "run 1");
        Assert.NotNull(Find("NetWorkPlay"));
    }

    [Theory]
    [InlineData("OK", false)]
    [InlineData("Cancel", true)]
    public void ClosingADialogClearsTheDialogFlags(string button, bool paused)
    {
        Menu(0);
        // Type -1 is set on the sure dialog that GUIControler creates. Both buttons then clear the
        // dialog, buy and run-shop flags and destroy the dialog, but only OK clears the pause.
        Find("GameUI").GetComponent<GUIControler>().SureDialog().GetComponent<DialogText>().DilaTextType = -1;
        GameChargeControler.IsSureBuy = true;
        GameRunShopControler.isGameRunShopshow = true;
        GameManager.isGamePause = true;
        Run("send " + button + " OnClick");
        Assert.False(GameManager.isGameDialog);
        Assert.False(GameChargeControler.IsSureBuy);
        Assert.False(GameRunShopControler.isGameRunShopshow);
        Assert.Equal(paused, GameManager.isGamePause);
        Assert.Null(Find("SureDialog"));
    }
}
