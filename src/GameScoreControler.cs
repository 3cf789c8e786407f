/*
 * Fills the score and ranking panel. Start reads the player's rank and milestone scores from
 * MiPayControler and shows the rank, the next milestone rank and the score still missing to reach
 * it. Start also advances the TaskID10 task, and Update keeps the score label current. The button
 * handlers open the score board once, open phone input under the dialog flag, and share a message
 * built from the label texts.
 */
using UnityEngine;

public class GameScoreControler : MonoBehaviour
{
	public const string ShareScoreName = "ShareScore";
	public const string DailyGetScoreName = "DailyGetScore";
	public const string EasyChallengeScoreName = "EasyChallengeScore";
	public const string NormalChallengeScoreName = "NormalChallengeScore";
	public const string HardChallengeScoreName = "HardChallengeScore";
	public UILabel ScoreCount;
	public UILabel MyScoreRank;
	public UILabel BeforeScoreRank;
	public UILabel AfterScoreRank;
	public static int ShareScore = 0;
	public static int DailyGetScore = 0;
	public static int EasyChallengeScore = 0;
	public static int NormalChallengeScore = 0;
	public static int HardChallengeScore = 0;
	private string[] Name = new string[]
	{
		"至尊王者",
		"荣耀君王",
		"诸侯军团",
		"黄金军团",
		"白银军团",
		"青铜军团",
		"黑铁军团",
		"小小军团"
	};
	public static bool IsShowOk;
	private void Start()
	{
		// Score earned is ScoreCount minus ScoreUsedCount; every gap below is the milestone score minus this value.
		int score = GlobalGameDate.ScoreCount - GlobalGameDate.ScoreUsedCount;
		// Ranks above 500 or below 0 show the beyond-500 text and measure the gap to rank 300;
		// ranks 301 to 500 get the same milestone further down. Rank 0 falls in none of the bands,
		// so only MyScoreRank changes and the other two labels keep their earlier text.
		if (MiPayControler.GetCurRank() > 500 || MiPayControler.GetCurRank() < 0)
		{
			this.MyScoreRank.text = "500名之后";
			this.BeforeScoreRank.text = "300";
			this.AfterScoreRank.text = (MiPayControler.GetScore300() - score).ToString();
		}
		else
		{
			this.MyScoreRank.text = MiPayControler.GetCurRank().ToString();
			if (MiPayControler.GetCurRank() == 1)
			{
				this.BeforeScoreRank.text = "1";
				this.AfterScoreRank.text = "0";
			}
			else
			{
				// Bands: ranks 2 to 5 aim at rank 1, 6 to 10 at rank 5, and 11 to 300 at rank 10.
				// Example: rank 7, a score of 1200 and a GetScore5 of 1500 give a gap of 300; a
				// score above the milestone gives a negative gap.
				if (MiPayControler.GetCurRank() >= 2 && MiPayControler.GetCurRank() <= 5)
				{
					this.BeforeScoreRank.text = "1";
					this.AfterScoreRank.text = (MiPayControler.GetScore1() - score).ToString();
				}
				else
				{
					if (MiPayControler.GetCurRank() >= 6 && MiPayControler.GetCurRank() <= 10)
					{
						this.BeforeScoreRank.text = "5";
						this.AfterScoreRank.text = (MiPayControler.GetScore5() - score).ToString();
					}
					else
					{
						if (MiPayControler.GetCurRank() >= 11 && MiPayControler.GetCurRank() <= 300)
						{
							this.BeforeScoreRank.text = "10";
							this.AfterScoreRank.text = (MiPayControler.GetScore10() - score).ToString();
						}
						else
						{
							if (MiPayControler.GetCurRank() > 300)
							{
								this.BeforeScoreRank.text = "300";
								this.AfterScoreRank.text = (MiPayControler.GetScore300() - score).ToString();
							}
						}
					}
				}
			}
		}
		// This is the same capped task counter as the gold item in GameRunSkill; here it counts
		// each time the panel starts while TaskID10 is current and open.
		if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID10 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
		{
			GameTaskControler.CurTaskCount++;
			if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID10])
			{
				GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID10];
				GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
			}
			GameTaskControler.SaveTaskCount();
		}
	}
	private void Update()
	{
		this.ScoreCount.text = (GlobalGameDate.ScoreCount - GlobalGameDate.ScoreUsedCount).ToString();
	}
	private void ShowScore()
	{
		// IsShowOk is static and set true here, so later calls return at once while it stays true.
		if (GameScoreControler.IsShowOk)
		{
			return;
		}
		GameScoreControler.IsShowOk = true;
		MiPayControler.ShowGameScore();
	}
	private void GetScore()
	{
		if (GameManager.isGameDialog)
		{
			return;
		}
		GameManager.isGameDialog = true;
		MiPayControler.ShowGameInputPhone();
	}
	private void ShowShare()
	{
		MiPayControler.ShowShare("亲爱的小伙伴们，我在《小小荣耀军团》中获得了" + this.ScoreCount.text + "点成就，排行第" + this.MyScoreRank.text + "名，你也快来试试吧！");
	}
	/// <summary>
	/// Counts the LevelUnLock cells equal to 2 after RecordGameDate.InitLevel runs for GameName; an
	/// empty array gives 0.
	/// </summary>
	private int CheckLevel(string GameName)
	{
		RecordGameDate.InitLevel(GameName);
		int clearedCount = 0;
		for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(0); i++)
		{
			for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(1); j++)
			{
				if (BigMapControler.LevelUnLock[i, j] == 2)
				{
					clearedCount++;
				}
			}
		}
		return clearedCount;
	}
}
