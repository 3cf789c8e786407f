/*
 * Runs the results screen after a match and reads GameOver's static outcome and statistics. Start
 * branches on GameOver.GameOverIsWin. A win advances level unlocks, fills and adds up the
 * statistics and score, saves the record and starts a staged animation. A loss may show a
 * full-screen ad, counts the failure and plays the faction's lose clip. Update walks the win
 * animations through playstage, offers the fail shop once after a loss, and returns to the menu
 * when the shop reports a result.
 */
using UnityEngine;

public class GamePassControler : MonoBehaviour {

	public GameObject WinObject;
	public GameObject GameCensusObject;
    public AudioClip[] EffectClip = new AudioClip[4];
    public GameWin WinAnimation ;
	public GameWin GoldAnimation;
	public GameWin ScoreAnimation;
	
	public UILabel PlayerProduce;    //Label的显示当前文字
	public UILabel Playerkill;
	public UILabel EnemyProduce;
	public UILabel Enemykill;
	public UILabel GoldNum;
	public UILabel GameTime;

	public UILabel PlayerProduceLable;    //Label的显示当前文字
	public UILabel PlayerkillLable;
	public UILabel EnemyProduceLable;
	public UILabel EnemykillLable;
	public UILabel GameTimeLable;

	public UILabel UseGoodsLable;
	public UILabel ScoreNum;
	/// <summary>
	/// Static, so it counts losses across matches; a win resets it to zero.
	/// </summary>
	public static int GameFailTimes = 0;
	public BoxCollider box;

	private AudioSource gameSound;
	private GameManager gameManager;
	/// <summary>
	/// 0 means no win sequence, 1 waits for the win banner, 2 waits for the gold animation, 3 means
	/// finished.
	/// </summary>
	private int playstage =0;
	private MiPayControler Mipay;
	private GameGUIControler gui;
	private Vector3 boxsize;

	// Use this for initialization
	void Start () {
		gameManager = Camera.mainCamera.GetComponent<GameManager>();
		
		Mipay =  GameObject.Find("AdsManager").GetComponent<MiPayControler>();
		gameSound = gameObject.GetComponent<AudioSource>();
		gui = GameObject.Find("GameGUIControler").GetComponent<GameGUIControler>();
		// Cleared so a result left by an earlier fail shop does not send this screen straight back
		// to the menu in Update.
		GameFailShop.IsBuyGameFail = 0;
		// Original collider size, restored by Update whenever the fail shop is not showing.
		boxsize = box.size;

		PlayerProduceLable.text="兵士生成数：";     //Label的显示当前文字
		PlayerkillLable.text="兵士消滅数：";
		EnemyProduceLable.text="兵士生成数：";
		EnemykillLable.text="消滅された兵士：";
		GameTimeLable.text="ゲーム時間：";

		if( GameOver.GameOverIsWin )
		{
			
			// Loads the stored N value when the key exists; a win on level 3 then sets it to 1.
			if( PlayerPrefsX.HasKey(GlobalGameDate.G) )
			{
				GlobalGameDate.N = PlayerPrefsX.GetInt(GlobalGameDate.G);
			}
			
			if( GlobalGameDate.N != 1 && GUIControler.GameSelectLevel== 3)				//进入游戏后 固化的永久版本 永久加
			{
				GlobalGameDate.N = 1;
				
			}

			GameFailTimes = 0;

			// Unlocks and rewards are applied before SaveRecord is called.
			LevelLockControler();
			//胜利的音效
			gameSound.audio.PlayOneShot(EffectClip[0]);
			//显示统计
			GameCount();
			

			RecordGameDate.SaveRecord(RecordGameDate.NewGameName);
			
			// Starts the staged win sequence that Update advances.
			playstage = 1;
			WinAnimation.setWinState();
			WinObject.SetActiveRecursively(true);
			GameCensusObject.SetActiveRecursively(true);
		}else
		{
			

			// The ad is requested only while IsPayOK is 0.
			if (MiPayControler.IsPayOK == 0)
			{
				MiPayControler.ShowGameGFFullAds();
			}

			GameFailTimes ++;

			// A force value other than 0 to 2 plays no sound.
			switch( GameManager.PlayerSelectForce)
			{
			case 0:		//目前人间阵营
				//失败的音效
				gameSound.audio.PlayOneShot(EffectClip[1]);
				break;
			case 1:		//精灵阵营
				//失败的音效
				gameSound.audio.PlayOneShot(EffectClip[2]);
				break;
			case 2:		//机械师阵营
				//失败的音效
				gameSound.audio.PlayOneShot(EffectClip[3]);
				break;
			}
			
			WinAnimation.transform.localPosition = CTools.getVector3(0, -90, 0);
			WinAnimation.transform.localScale = CTools.getVector3(1, 1, 1);
			WinAnimation.setLoseState();
			WinObject.SetActiveRecursively(false);
			GameCensusObject.SetActiveRecursively(false);
		}
		
		

		// Gold and score stay hidden in both branches; only the win sequence in Update reveals
		// them.
		GoldAnimation.gameObject.SetActiveRecursively(false);
		
		GoldNum.gameObject.SetActiveRecursively(false);
		ScoreAnimation.gameObject.SetActiveRecursively(false);
		ScoreNum.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// The level within the faction is GameSelectLevel minus 10 times the faction. Example: faction
	/// 1 beating level 15 gives 5, and if LevelUnLock[1,5] is 0, CurLockLevel[1] becomes -5.
	/// Beating level 20 gives 10, checks LevelUnLock[1,9] instead, stores -10 and unlocks slot 2's
	/// map and first level; faction 0 unlocks slot 1 the same way.
	/// </summary>
	void LevelLockControler()
	{
		if( GUIControler.GameSelectLevel <= 30 && BigMapControler.CurLockLevel[GameManager.PlayerSelectForce] < 10  )
		{
			if( ( GUIControler.GameSelectLevel - GameManager.PlayerSelectForce*10 < 10 
			     && BigMapControler.LevelUnLock[GameManager.PlayerSelectForce,GUIControler.GameSelectLevel - GameManager.PlayerSelectForce*10] == 0 )
			   ||  ( GUIControler.GameSelectLevel - GameManager.PlayerSelectForce*10 == 10 
			     && BigMapControler.LevelUnLock[GameManager.PlayerSelectForce,GUIControler.GameSelectLevel - GameManager.PlayerSelectForce*10 -1] == 1)
			    )
			{		//在当前解锁的最高纯的基础上递增 
				BigMapControler.CurLockLevel[GameManager.PlayerSelectForce] = -(GUIControler.GameSelectLevel - GameManager.PlayerSelectForce*10);
				
				if( BigMapControler.CurLockLevel[GameManager.PlayerSelectForce] <= -10 ) 
				{
					BigMapControler.CurLockLevel[GameManager.PlayerSelectForce] = -10;
					if( GameManager.PlayerSelectForce == 0 && BigMapControler.BigLevelUnLock[1] == 0)
					{	//解锁机械师阵营

						BigMapControler.BigLevelUnLock[1] = 1;
						BigMapControler.LevelUnLock[1,0] = 1;
					}
					if( GameManager.PlayerSelectForce == 1 && BigMapControler.BigLevelUnLock[2] == 0)
					{
						BigMapControler.BigLevelUnLock[2] = 1;
						BigMapControler.LevelUnLock[2,0] = 1;
					}
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		switch(playstage)
		{
		case 1:
			// Gold and score animations start together; the numbers appear only after the gold one
			// ends.
			if( WinAnimation.IsPlayOver )
			{
				playstage = 2;
				GoldAnimation.setNorState();
				GoldAnimation.gameObject.SetActiveRecursively(true);
				ScoreAnimation.setNorState();
				ScoreAnimation.gameObject.SetActiveRecursively(true);
			}
			break;
		case 2:
			if( GoldAnimation.IsPlayOver )
			{
				GoldNum.gameObject.SetActiveRecursively(true);
				ScoreNum.gameObject.SetActiveRecursively(true);
				playstage = 3;
			}
			break;
		}

		if(!GameOver.GameOverIsWin)
		{
			// failShopChecked limits this check to once per screen. Random.Range with integer
			// bounds returns 0 to 99, so on other levels the shop appears for 11 of those 100
			// values.
			if( WinAnimation.IsPlayOver && !failShopChecked)
			{
				failShopChecked = true;
				if( GUIControler.GameSelectLevel == 4 || GUIControler.GameSelectLevel == 14 || GUIControler.GameSelectLevel == 17
				   || GUIControler.GameSelectLevel == 24 || GUIControler.GameSelectLevel == 27 || Random.Range(0,100) <= 10)
				{
					failShopShown = true;
					gui.showGameFail();
				}
			}

		}
		
		if( failShopShown )
		{
			// A zero-size collider stops the box from taking clicks while the fail shop is open.
			box.size = Vector3.zero;
		}else
		{
			box.size = boxsize;
		}
		// A fail shop result of 2 or -1 leaves for the main menu; it is checked every frame, so it
		// acts as soon as the shop sets it.
		if(GameFailShop.IsBuyGameFail == 2)
		{
			gameManager.Back_MainMenuQuit();
		}else if(GameFailShop.IsBuyGameFail == -1)
		{
			gameManager.Back_MainMenuQuit();
		}
	}


	/// <summary>
	/// Fills the statistic labels, adds the crystal reward and score to the totals, and on
	/// challenge levels credits the difficulty counters and faction tasks; it is called only on a
	/// win.
	/// </summary>
	void GameCount()
	{
		this.PlayerProduce.text = GameOver.playerProduce.ToString();   //显示指定变量值的String类型
		Playerkill.text = GameOver.playerkill.ToString();
		EnemyProduce.text = GameOver.enemyProduce.ToString();
		Enemykill.text = GameOver.enemykill.ToString();
		UseGoodsLable.text = GameOver.UseGoods.ToString();

		GoldNum.text = GameOver.GetCrystal.ToString();

		// Example: 125 seconds gives m = 2 and s = 5, each passed to CTools.getNumString with
		// width 2.
		int tempTime =(int)GameOver.GameTime;
		int m = tempTime / 60;
		int s =tempTime % 60;

		GameTime.text = CTools.getNumString(m.ToString(),2) +":"+ CTools.getNumString(s.ToString(),2);

		// The crystal reward is added to DiamondCount once, when the screen starts; it is persisted by the
		// SaveRecord call that follows.
		GlobalGameDate.DiamondCount += GameOver.GetCrystal;

		// Score = base + level bonus - one point per 5 seconds + (playerProduce + playerkill) *
		// (enemykill / (playerProduce + 1) + 1, integer division) + 10 per UseGoods. Example:
		// level 5, difficulty 1, 100 s, 9 produced, 6 kills, 20 enemykill, 2 goods gives 125 + 125
		// - 20 + 15 * 3 + 20 = 295. Levels up to 30 on difficulty 0 score 0.
		int tempScore = 0;
		if( GUIControler.GameSelectLevel <= 30)
		{
			if( GameManager.EnenmyAILevel == 1)
			{
				tempScore = 125 +  GUIControler.GameSelectLevel*25 - (int)(GameOver.GameTime/5) 
					+ (  GameOver.playerProduce + GameOver.playerkill )*(GameOver.enemykill / (GameOver.playerProduce +1) + 1) +  GameOver.UseGoods*10;
			}else if( GameManager.EnenmyAILevel == 2 )
			{
				tempScore = 250 + GUIControler.GameSelectLevel*50 - (int)(GameOver.GameTime/5) 
					+ (  GameOver.playerProduce + GameOver.playerkill )*(GameOver.enemykill / (GameOver.playerProduce +1) + 1) + GameOver.UseGoods*10;
			}
		}else
		{
			if( GameManager.EnenmyAILevel == 0 )
			{
				tempScore = 130 - (int)(GameOver.GameTime/5) 
					+ (  GameOver.playerProduce + GameOver.playerkill )*(GameOver.enemykill / (GameOver.playerProduce +1) + 1) + GameOver.UseGoods*10;
                
			}else if( GameManager.EnenmyAILevel == 1 )
			{
				tempScore = 480 - (int)(GameOver.GameTime/5) 
					+ (  GameOver.playerProduce + GameOver.playerkill )*(GameOver.enemykill / (GameOver.playerProduce +1) + 1) + GameOver.UseGoods*10;
                
			}else if( GameManager.EnenmyAILevel == 2 )
			{
				tempScore = 975 - (int)(GameOver.GameTime/5) 
					+ (  GameOver.playerProduce + GameOver.playerkill )*(GameOver.enemykill / (GameOver.playerProduce +1) + 1) + GameOver.UseGoods*10;
                
			}
        } 
		

		ScoreNum.text  = tempScore.ToString();
		GlobalGameDate.ScoreCount += tempScore;

		if( GUIControler.GameSelectLevel >= 31)
		{
			if( GameManager.EnenmyAILevel == 0 )
			{
				GameScoreControler.EasyChallengeScore ++;
			}else if( GameManager.EnenmyAILevel == 1 )
			{
				GameScoreControler.NormalChallengeScore ++;
			}else if( GameManager.EnenmyAILevel == 2 )
			{
				GameScoreControler.HardChallengeScore ++;
			}
			//挑战任务的计算
			

	        if( GameManager.PlayerSelectForce ==2
			   && GameTaskControler.CurTaskID>0
			   && GameTaskControler.CurTask[GameTaskControler.CurTaskID-1] == GameTaskControler.TaskID1
			   && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID-1] == 0 )
			{
				// CurTaskID is one-based; a task in state 0 is marked 1, counted and saved, so it
				// is credited only once.
				GameTaskControler.CurTaskState[GameTaskControler.CurTaskID-1] = 1;
				GameTaskControler.CurTaskCount ++;
				GameTaskControler.SaveTaskCount();
			}

			if( GameManager.PlayerSelectForce ==1 
			   && GameTaskControler.CurTaskID>0
			   && GameTaskControler.CurTask[GameTaskControler.CurTaskID-1] == GameTaskControler.TaskID2
			   && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID-1] == 0 )
			{
				GameTaskControler.CurTaskState[GameTaskControler.CurTaskID-1] = 1;
				GameTaskControler.CurTaskCount ++;
				GameTaskControler.SaveTaskCount();
			}
		   
		}

	}

	private bool failShopChecked;
	private bool failShopShown;

	/// <summary>
	/// Opens a confirmation dialog unless one is already up. It pauses the game and gives the
	/// DialogText the text, the method name, this object as target and the type code.
	/// </summary>
	void SureBuy(string showtext,string functionName,int type)		
	{
		if(GameManager.isGameDialog)
		{
			return ;
		}
		
		GameManager.isGamePause = true;
		GameManager.isGameDialog = true;
		GameObject gameobject = gameManager.NUIManager.ShowSureDialog() ;
		DialogText dialogtext = gameobject.GetComponent<DialogText>();
		dialogtext.textlabel.text = showtext;
		
		
		dialogtext.functionName = functionName;
		dialogtext.target = this.gameObject;
		dialogtext.DilaTextType = type;
	}

	void WinOK()
	{
		gameManager.Back_MainMenuQuit();
	}

	private void Onclick()
	{
		// After a win, clicks are ignored until the gold animation ends; after a loss, until the
		// lose animation ends, and never while the fail shop is open.
		if( GoldAnimation.IsPlayOver || (!GameOver.GameOverIsWin && WinAnimation.IsPlayOver && !failShopShown))
		{
			// Clearing level 3 shows an unlock notice and sets both later factions to state 2.
			// WinOK then returns to the menu once the dialog is confirmed. A loss unlocks nothing.
			if( GUIControler.GameSelectLevel == 3 && GameOver.GameOverIsWin )
			{
				WinObject.transform.parent.gameObject.SetActiveRecursively(false);
				
				SureBuy("[FF0000]新しいステージをアンロックした、地図からアクセスできる[-]","WinOK",-3);


				BigMapControler.BigLevelUnLock[1] = 2;
				if(BigMapControler.LevelUnLock[1,0] == 0)
				{
					BigMapControler.LevelUnLock[1,0] = 1;
				}

				BigMapControler.BigLevelUnLock[2] = 2;
				if(BigMapControler.LevelUnLock[2,0] == 0)
				{
					BigMapControler.LevelUnLock[2,0] = 1;
				}
				
				RecordGameDate.SaveRecord(RecordGameDate.NewGameName);
			
			}else
			{
				// Any other accepted click leaves for the main menu at once.
				gameManager.Back_MainMenuQuit();
			}
		}
	}
}
