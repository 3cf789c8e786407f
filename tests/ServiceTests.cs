/*
 * Exercises the purchase, daily login, daily task and score panels by sending messages to named
 * panels, then reads the billing and leaderboard lines from TestGame.Output together with the
 * static counters. Billing.Paid decides whether a payment request comes back paid, and Paid scopes
 * that setting to one action. Restart is used to check what survives a reload.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>Jobs 8..11: purchases, daily login, daily tasks, score and leaderboard, through the menu scene.</summary>
public class ServiceTests
{
    static T Panel<T>(string name) where T : Component { return TestGame.Find(name).GetComponent<T>(); }

    /// <summary>
    /// Billing.Paid is static, so the finally block resets it even when the action throws, and
    /// later tests are not left paid.
    /// </summary>
    static void Paid(Action act)
    {
        Billing.Paid = true;
        try { act(); }
        finally { Billing.Paid = false; }
    }

    [Fact]
    public void PurchasesAskBillingAndCloseOnUnpaid()
    {
        TestGame.Start();
        TestGame.Do("run 1", "send GameUI ShowCharge", "send Charge OnBuy1", "send Charge OnClosedThis");
        // An unpaid charge is only logged, and closing the panel destroys it and clears
        // isGameDialog.
        Assert.Contains("billing: pay YOUR_PAY_CODE_03 price 2 x1 -> UNPAID", TestGame.Output.ToString());
        Assert.Null(TestGame.Find("Charge"));
        Assert.False(GameManager.isGameDialog);
        // Daily closes into the gift, the gift into the small gift, shown once.
        TestGame.Do("send GameUI ShowDaily", "send Daily OnClosedDaily", "send Gift OnClosed", "send TinyGift OnBuy2OK");
        Assert.Contains("billing: pay YOUR_PAY_CODE_02 price 2 x1 -> UNPAID", TestGame.Output.ToString());
        Assert.Null(TestGame.Find("TinyGift"));
        // Buying on the gift asks for a price of 20. The later close of the gift does not open the
        // small gift again.
        TestGame.Do("send GameUI ShowGift", "send Gift OnBuy2OK", "send GameUI ShowGift", "send Gift OnClosed");
        Assert.Contains("billing: pay YOUR_PAYCODE_07 price 20 x1 -> UNPAID", TestGame.Output.ToString());
        Assert.Null(TestGame.Find("Gift"));
        Assert.Null(TestGame.Find("TinyGift"));
        TestGame.Do("send GameUI Game_Privileged", "run 1");
        // The unpaid privileged pack is reported to the leaderboard service as finishPri 0.
        Assert.Contains("leaderboard: privileged pack -> finishPri 0", TestGame.Output.ToString());
        Assert.False(GameManager.isGameDialog);
        // The three grants are summed into one assertion that expects 0.
        Assert.Equal(0, GlobalGameDate.DiamondCount + GlobalGameDate.TQ + MiPayControler.IsPayOK);
    }

    [Fact]
    public void PaidPurchasesGrant()
    {
        TestGame.Start();
        TestGame.Do("run 1", "send GameUI ShowCharge");
        // When paid, OnBuy2 grants 50 crystals and the privileged pack grants 300 crystals plus
        // one of each of the five items.
        Paid(() => TestGame.Do("send Charge OnBuy2", "send Charge OnClosedThis", "send GameUI Game_Privileged", "run 1"));
        Assert.Equal(1, MiPayControler.IsPayOK);
        Assert.Equal(50 + 300, GlobalGameDate.DiamondCount);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { GlobalGameDate.IceDiskCount, GlobalGameDate.FireDiskCount, GlobalGameDate.GoldCount, GlobalGameDate.StoneCount, GlobalGameDate.TQ });
        TestGame.Restart();
        TestGame.Do("run 1");
        // After Restart the 350 crystals remain, and the privileged pack is not billed again.
        Assert.Equal(350, GlobalGameDate.DiamondCount);
        TestGame.Do("send GameUI Game_Privileged");
        Assert.DoesNotContain("billing", TestGame.Output.ToString());
    }

    [Fact]
    public void DailyClaimOncePerDaySavesTheStreak()
    {
        TestGame.Start();
        TestGame.Do("run 1", "send GameUI ShowDaily", "send Daily OnGetDolds");
        // The first claim gives 20 crystals, starts the streak at 1 and adds a daily score of 10.
        Assert.Equal(20, GlobalGameDate.DiamondCount);
        Assert.Equal(1, InitNetWork.GetTimes);
        Assert.Equal(10, GameScoreControler.DailyGetScore);
        Assert.Contains("Background sprite=mm31", TestGame.Show("Daily"));
        Assert.True(TestGame.Find("GetOK").GetComponent<UISprite>().enabled);
        // A second claim on the same day changes nothing, and after a reload the claim date
        // (preTime) equals the current date.
        TestGame.Do("send Daily OnGetDolds");
        Assert.Equal(20, GlobalGameDate.DiamondCount);
        TestGame.Restart();
        TestGame.Do("run 1", "send GameUI ShowDaily", "send Daily OnGetDolds");
        Assert.Equal(20, GlobalGameDate.DiamondCount);
        Assert.Equal(1, InitNetWork.GetTimes);
        Assert.Equal(InitNetWork.curTime, InitNetWork.preTime);
        Assert.Contains("Background sprite=mm31", TestGame.Show("Daily"));
    }

    [Theory]
    [InlineData(2027, 3, 28, 3)]  // after 28 February
    [InlineData(2028, 3, 29, 3)]  // leap year
    [InlineData(2028, 3, 28, 1)]  // 29 February was missed
    [InlineData(2026, 5, 30, 3)]  // after 30 April
    [InlineData(2026, 8, 31, 3)]  // after 31 July
    [InlineData(2026, 8, 30, 1)]
    public void StreakOverMonthEnd(int year, int month, int lastDay, int streak)
    {
        TestGame.Start();
        TestGame.Do("run 1");
        // The claim is staged on the 1st of a month, with the previous claim on lastDay of the
        // month before and a streak of 2. Only the real last day counts as yesterday: February
        // 2028 has 29 days, so 28 resets the streak to 1, and July has 31, so 30 resets it too.
        // Day 3 gives one ice disk and one fire disk; day 1 gives 20 crystals.
        InitNetWork.curTime = new[] { year, month, 1 };
        InitNetWork.preTime = new[] { year, month - 1, lastDay };
        InitNetWork.GetDay = lastDay;
        InitNetWork.GetTimes = 2;
        TestGame.Do("send GameUI ShowDaily", "send Daily OnGetDolds");
        Assert.Equal(streak, InitNetWork.GetTimes);
        Assert.Equal(streak == 3 ? new[] { 0, 1, 1 } : new[] { 20, 0, 0 }, new[] { GlobalGameDate.DiamondCount, GlobalGameDate.IceDiskCount, GlobalGameDate.FireDiskCount });
    }

    [Theory]
    [InlineData(3, 14, 4, 40)]
    [InlineData(8, 14, 9, 50)]
    [InlineData(3, 12, 1, 10)]
    public void StreakCountsOnFromYesterday(int streak, int lastDay, int expected, int score)
    {
        TestGame.Start();
        TestGame.Do("run 1");
        // The daily score follows the new streak: continuing from the 14th to the 15th gives day 4
        // with 40 and day 9 with 50, while a gap from the 12th resets the streak to 1 with 10.
        InitNetWork.curTime = new[] { 2026, 12, 15 };
        InitNetWork.preTime = new[] { 2026, 12, lastDay };
        InitNetWork.GetDay = lastDay;
        InitNetWork.GetTimes = streak;
        TestGame.Do("send GameUI ShowDaily", "send Daily OnGetDolds");
        Assert.Equal(expected, InitNetWork.GetTimes);
        Assert.Equal(score, GameScoreControler.DailyGetScore);
    }

    [Fact]
    public void DailyWithoutNetworkShowsTheNotice()
    {
        TestGame.Start();
        TestGame.Do("run 1");
        // The flag is set before the panel opens, so the panel's time label shows the network
        // notice and a claim only opens the dialog.
        InitNetWork.NoNetWork = true;
        TestGame.Do("send GameUI ShowDaily");
        Assert.Equal("网络异常！", Panel<GameDailyControler>("Daily").TimeShow.text);
        TestGame.Do("send Daily OnGetDolds");
        Assert.Equal("网络异常，请联网再试！", Panel<DialogText>("SureDialog").textlabel.text);
        Assert.Equal(0, GlobalGameDate.DiamondCount + InitNetWork.GetTimes);
    }

    [Fact]
    public void DailyTaskDrawChooseAbandonProgressClaimOnce()
    {
        TestGame.Start();
        TestGame.Do("run 1", "send GameUI ShowTaskDialog");
        Assert.NotEqual(GameTaskControler.CurTask[0], GameTaskControler.CurTask[1]);
        // Slot 0 is forced to TaskID10. The same button accepts the task (CurTaskID 1), abandons
        // it (-1) and accepts it again. Opening the score screen then completes it, which gives
        // state {1, 0}.
        GameTaskControler.CurTask[0] = GameTaskControler.TaskID10;
        TestGame.Do("send Task OnGetDolds");
        Assert.Equal(1, GameTaskControler.CurTaskID);
        TestGame.Do("send Task OnGetDolds");
        Assert.Equal(-1, GameTaskControler.CurTaskID);
        TestGame.Do("send Task OnGetDolds", "send Task OnClosedDaily", "send GameUI Game_Score");
        Assert.Equal(new[] { 1, 0 }, GameTaskControler.CurTaskState);
        TestGame.Restart();
        TestGame.Do("run 1", "send GameUI ShowTaskDialog");
        // After a reload the completed task shows the claim sprite. Two claims pay 1000 crystals
        // and 50 CrystalCount only once and move the state to 2.
        Assert.Equal("taskbutton3", Panel<GameTaskControler>("Task").ButtonGet.spriteName);
        TestGame.Do("send Task OnGetDolds", "send Task OnGetDolds");
        Assert.Equal(1000, GlobalGameDate.DiamondCount);
        Assert.Equal(50, GlobalGameDate.CrystalCount);
        Assert.Equal(2, GameTaskControler.CurTaskState[0]);
    }

    [Fact]
    public void OneTrackedTaskAndANewDayDrawsAgain()
    {
        TestGame.Start();
        // Once task 2 is tracked, selecting task 1 and pressing the button does not replace it.
        TestGame.Do("run 1", "send GameUI ShowTaskDialog", "send Task GetTask2", "send Task OnGetDolds", "send Task GetTask1", "send Task OnGetDolds");
        Assert.Equal(2, GameTaskControler.CurTaskID);
        Assert.Equal("taskbutton5", Panel<GameTaskControler>("Task").ButtonGet.spriteName);
        TestGame.Do("send Task OnClosedDaily");
        // Advances the day while keeping it a valid date in any month: 28 becomes 1, and 15
        // becomes 16. The new day clears the tracked task and resets the button sprite.
        InitNetWork.curTime[2] = InitNetWork.curTime[2] % 28 + 1;
        TestGame.Do("send GameUI ShowTaskDialog");
        Assert.Equal(-1, GameTaskControler.CurTaskID);
        Assert.Equal("taskbutton1", Panel<GameTaskControler>("Task").ButtonGet.spriteName);
    }

    [Fact]
    public void ScoreScreenUploadAndShare()
    {
        TestGame.Start();
        TestGame.Do("run 1", "send GameUI Game_Score");
        GameScoreControler score = Panel<GameScoreControler>("GameScore");
        Assert.Equal(new[] { "500名之后", "300", "2000" }, new[] { score.MyScoreRank.text, score.BeforeScoreRank.text, score.AfterScoreRank.text });
        // The upload panel is present 1.2 seconds after GetScore and gone a second later, and the
        // rank label then reads 500.
        TestGame.Do("send GameScore GetScore", "run 1.2");
        Assert.NotNull(TestGame.Find("Upload"));
        TestGame.Do("run 1");
        Assert.Null(TestGame.Find("Upload"));
        Assert.False(GameManager.isGameDialog);
        Assert.Equal("500", Panel<GameScoreControler>("GameScore").MyScoreRank.text);
        TestGame.Do("send GameScore ShowShare", "run 1");
        Assert.Contains("leaderboard: share \"亲爱的小伙伴们，我在《小小荣耀军团》中获得了0点成就，排行第500名", TestGame.Output.ToString());
        // Sharing logs the share text with the current points and rank, and stores ShareScore as
        // 1.
        Assert.Equal(1, PlayerPrefs.GetInt("ShareScore"));
    }

    [Theory]
    [InlineData(4995, "1", "1", "0")]
    [InlineData(4960, "4", "1", "30")]
    [InlineData(4920, "8", "5", "30")]
    [InlineData(3000, "200", "10", "1900")]
    public void ScoreScreenAimsAtTheNextMilestone(int points, string rank, string before, string after)
    {
        TestGame.Start();
        TestGame.Do("run 1");
        GlobalGameDate.ScoreCount = points;
        // The points are set in the game and also pushed through ScoreUpdate as a string before
        // the screen opens. For example, 4960 points shows rank 4 with the labels 1 and 30.
        MiPayControler.ScoreUpdate(points.ToString());
        TestGame.Do("send GameUI Game_Score");
        GameScoreControler score = Panel<GameScoreControler>("GameScore");
        Assert.Equal(new[] { rank, before, after }, new[] { score.MyScoreRank.text, score.BeforeScoreRank.text, score.AfterScoreRank.text });
    }

    [Fact]
    public void FailedUploadClosesWithoutTheScoreScreen()
    {
        TestGame.Start();
        TestGame.Do("run 1", "send GameUI Game_Score", "send GameScore GetScore", "run 1.2");
        // The platform answers a failed upload.
        TestGame.Find("GameUI").SendMessage("finishUpdate", "0");
        TestGame.Do("run 0.1");
        Assert.Null(TestGame.Find("Upload"));
        Assert.Equal("500名之后", Panel<GameScoreControler>("GameScore").MyScoreRank.text);
        Assert.False(GameManager.isGameDialog);
    }
}
