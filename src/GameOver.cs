/*
 * Decides each frame whether the current level has been won or lost, and records the match
 * statistics that the results screen reads. InitGameOver resets the static counters and works out
 * the crystal reward at Start. Update then advances GameTime and flips level-script flags at fixed
 * times. Unless the game is paused, a script is running or the match is over, it checks the win
 * rule chosen by GamePassStype and then the loss rules chosen by GameOverStype. Every ending sets
 * GameOverIsWin, gives each unit its win or fail state through GameObjectShowPass, and calls
 * GameManager.ShowGamePass.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	/// <summary>
	/// GamePassStype selects the branch of the switch in Update that decides victory; a value
	/// outside 0 to 7 matches no case, so the match can then end only through GameOverNow.
	/// </summary>
	public int GamePassStype = 0;
	 //0 敌方城堡被摧毁即胜利
	 //1 时间到自动胜利
	 //2 Gold到设定值自动胜利
	 //3 mp到设定值自动胜利
	 //4 设定面板EnemyAI被消灭胜利
	 //5 玩家消灭数到设定值胜利
	 //6 最大距离到设定值胜利
	 //7 困住的敌人数到设定值胜利
	 public float GamePassParameter = 0;

	//用于任务7 困住的敌人ID
    public int GamePassParameter1 = 0;
    /// <summary>
    /// Compared with GamePassParameter by rule 6; InitGameOver resets it to zero each match, so the
    /// distance win needs a positive value written here during play.
    /// </summary>
    public static float GamePassMaxDistance = 0.0f;
    /// <summary>
    /// Starts at 10000 so the minimum-distance loss (GameOverStype 1) cannot fire until something
    /// lowers this value to GameOverParameter or below.
    /// </summary>
    public static float GamePassMinDistance = 10000.0f;


	//**********************用于任务4***********************
	 public EnemyAI GamePassObject;
	//游戏运行界面
	 public GameObject GameRunUI;
	 //失败情况
	 //0：正常计算	
	 //1 最小距离到设定值为失败	
	 //2设定面板EnemyAI被剿灭为失败
	 //3 指定AllEnemyID的己方兵士都被消灭为失败
	//4 倒计时到即失败
	public int GameOverStype = 0;

	//失败情况参数
	public float GameOverParameter = 0;
	/// <summary>
	/// Unit whose death is a loss under GameOverStype 2; a null reference counts as dead.
	/// </summary>
	public EnemyAI GameOverObject;
	/// <summary>
	/// Only the EnemyAI on this castle's object and its playerGolds and playerMp are read; that
	/// EnemyAI reaching zero hp is the default loss.
	/// </summary>
	public CastleAI playercastle;
	public CastleAI enemycastle;
	


	/// <summary>
	/// InitGameOver sets this to true, every ending below overwrites it before ShowGamePass is
	/// called, and the results screen branches on it.
	/// </summary>
	public static bool GameOverIsWin = false;
	/// <summary>
	/// While true, Update returns at once, so no rule is evaluated again.
	/// </summary>
	public static bool IsGameOver = false;
	public static int playerProduce = 0;
	public static int playerkill = 0;
	public static int enemyProduce = 0;
	public static int enemykill = 0;
	public static float GameTime = 0;
	/// <summary>
	/// Crystal reward computed once in InitGameOver from level and difficulty; the results screen
	/// shows it and adds it to the player's diamonds on a win.
	/// </summary>
	public static int GetCrystal = 0;
	public static int UseGoods = 0;
	/// <summary>
	/// When set, the next unpaused Update ends the match as a loss before any GamePassStype rule is
	/// checked.
	/// </summary>
	public static bool GameOverNow =false;
	/// <summary>
	/// Copied from GamePassParameter1 at start; PlayerTrapEnemyNum, reset to zero with it, is
	/// compared with GamePassParameter by rule 7.
	/// </summary>
	public static int PlayerTrapEnemyID =0;
	public static int PlayerTrapEnemyNum = 0;

	/// <summary>
	/// Crystal reward table indexed by level minus one, with 36 entries: the first 30 cover levels
	/// 1 to 30 and the last six cover levels 31 to 36.
	/// </summary>
	private int[] LevelGolds = {10,20,30,40,50,60,70,80,90,100,
		20,30,40,50,60,70,80,90,100,110,
		30,40,50,60,70,80,90,100,110,120,
		50,80,120,50,80,120};

	// Use this for initialization
	void Start () {
		// Castle hp is read through these EnemyAI components, so both castles must be assigned
		// before Start runs.
		playerEnemyAI = playercastle.gameObject.GetComponent<EnemyAI>();
		enemyEnemyAI = enemycastle.gameObject.GetComponent<EnemyAI>();
		gameManager = Camera.mainCamera.GetComponent<GameManager>();
		
		InitGameOver();
	}

	/// <summary>
	/// Static fields outlive the scene, so every per-match statistic is zeroed here before the
	/// first Update reads it.
	/// </summary>
	void InitGameOver()
	{
		GamePassMaxDistance = 0.0f;
		GamePassMinDistance = 10000.0f;
		IsGameOver = false;
		GameOverIsWin = true;
		GameOverNow = false;
		playerProduce = 0;
		playerkill = 0;
		enemyProduce = 0;
		enemykill = 0;
		GameTime = 0;
		UseGoods =0;

		//获得水晶计算

		int tempLevel = GUIControler.GameSelectLevel-1;
		// Level 1, and any lower value, maps to table index 0.
		if( tempLevel <= 0 )
		{
			tempLevel = 0;	 
		}

		// Example: level 5 gives LevelGolds[4] = 50 on difficulty 1, 60 on difficulty 2 and
		// nothing on difficulty 0; level 31 on difficulty 2 gives LevelGolds[30] + 10 = 60.
		if( GUIControler.GameSelectLevel <= 30 )
		{
			if( GameManager.EnenmyAILevel == 0)
			{
				GetCrystal =0;
			}else if( GameManager.EnenmyAILevel == 1)
			{
				GetCrystal = LevelGolds[tempLevel] ;
			}else
			{
				GetCrystal = LevelGolds[tempLevel] +10;
			}
		}else
		{
			// Levels above 30 always pay, adding 5 per difficulty step instead of the flat 10.
			GetCrystal = LevelGolds[tempLevel] + 5*GameManager.EnenmyAILevel;
		}

		PlayerTrapEnemyID = GamePassParameter1;
		PlayerTrapEnemyNum =0;
	}
	
	// Update is called once per frame
	void Update () {
		// GameTime sits below this gate, so match time only counts unpaused, unscripted play.
		if( GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || IsGameOver || PlayingGUIManager.IsInTeaching )
		{
			return ;
		}
		
		GameTime += Time.deltaTime;

		//事件 用于关卡脚本事件判断在打死几个玩家兵士后控制 记录兵士被打死的数量
		if( GameTime >= 35 && GUIControler.GameSelectLevel == 4 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0 )
		{
			// Each of these blocks moves script slot 4 one step once its level's time threshold
			// passes, and the check on the old value makes it fire only once. Example: on level 4
			// after 35 seconds slot 4 goes from 0 to 1; on level 21 after 100 seconds it goes from
			// 1 to 2.
			ScriptGlobleDate.Script_LocalSystemVariates[4] = 1;
		}
		if( GameTime >= 20 && GUIControler.GameSelectLevel == 5 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0 )
		{
			ScriptGlobleDate.Script_LocalSystemVariates[4] = 1;
		}
		if( GameTime >= 30 && GUIControler.GameSelectLevel == 15 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0 )
		{
			ScriptGlobleDate.Script_LocalSystemVariates[4] = 1;
		}
		if( GameTime >= 50 && GUIControler.GameSelectLevel == 16 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0 )
		{
			ScriptGlobleDate.Script_LocalSystemVariates[4] = 1;
		}
		if( GameTime >= 100 && GUIControler.GameSelectLevel == 21 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 1 )
		{
			ScriptGlobleDate.Script_LocalSystemVariates[4] = 2;
		}
		if( GameTime >= 50 )
		{
			if( GUIControler.GameSelectLevel == 22 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0 )
			{
				ScriptGlobleDate.Script_LocalSystemVariates[4] = 1 ;
			}
			// On level 25 slot 0 is advanced instead, from 1 to 2, and only if a script already
			// set it to 1.
			if( GUIControler.GameSelectLevel == 25 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 1 )
			{
				ScriptGlobleDate.Script_LocalSystemVariates[0] = 2;
			}
		}
		
		
		// GameOverNow overrides every rule and forces a loss.
		if (GameOverNow) 
		{
			GameOverIsWin =false;
			GameObjectShowPass(false);
			gameManager.ShowGamePass();
		}else
		{
			switch(GamePassStype)
			{
					
			// Rule 0: destroying the enemy castle wins; otherwise the loss checks run in order and
			// the first that matches ends the match.
			case 0:		//0:   EnemyAI 都被消灭
				if( enemyEnemyAI == null || enemyEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin = true;

						GameObjectShowPass(true);
						gameManager.ShowGamePass();
					}
				}else if( GameOverStype == 3 && IsCobjectAllDie(((int)GameOverParameter)) == 0 )
				{
					
					// Loss type 3: no living, untrapped soldier with froceID 0, EnemyID 0 to 4 and
					// AllEnemyID equal to GameOverParameter remains.
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if(  ScriptGlobleDate.Script_LocalSystemVariates[1] == 2 )
				{
					// Slot 1 equal to 2 is the value rule 5 writes on level 1 in its scripted
					// phase, so under rule 0 that value ends the match as a loss.
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
				{

					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( GameOverStype == 2  )
				{
					// Loss type 2: the watched unit dies; while it lives, losing the player's
					// castle still ends the match as a loss.
					if( GameOverObject == null || GameOverObject.curHp <= 0 )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}else
					{
						if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
						{
							if( !GameManager.isGamePause )
							{
								GameOverIsWin =false;
								GameObjectShowPass(false);
								gameManager.ShowGamePass();
							}
						}
					}
					
				}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}
				}
				
				break;
			case 1:		//1:   时间到
				// Rule 1 counts GamePassParameter itself down by unpaused frame time, so surviving
				// that many seconds wins; the field keeps the reduced value.
				GamePassParameter -= Time.deltaTime;
				if( GamePassParameter <= 0.0f && !GameManager.isGamePause )
				{
					GameOverIsWin = true;
					GameObjectShowPass(true);
					gameManager.ShowGamePass();
				}else if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
				{
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( GameOverStype == 2  )
				{
					if( GameOverObject == null || GameOverObject.curHp <= 0 )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}else
					{
						if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
						{
							if( !GameManager.isGamePause )
							{
								GameOverIsWin =false;
								GameObjectShowPass(false);
								gameManager.ShowGamePass();
							}
						}
					}
					
				}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}
				}
				
				break;
			case 2:		//2:   达到gold数量
				// Rules 2 and 3 win when the player castle's gold or mp reaches the target, and
				// also when the enemy castle falls, which is checked after the loss types.
				if( GamePassParameter <= playercastle.playerGolds && !GameManager.isGamePause  )
				{
					GameOverIsWin = true;
					GameObjectShowPass(true);
					gameManager.ShowGamePass();
				}else if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
				{
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( GameOverStype == 2 && ( GameOverObject == null || GameOverObject.curHp <= 0 ) )
				{
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( enemyEnemyAI == null || enemyEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =true;
						GameObjectShowPass(true);
						gameManager.ShowGamePass();
					}
				}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}
				}
				
				break;
			case 3:		//3:   达到mp数量
				if( GamePassParameter <= playercastle.playerMp && !GameManager.isGamePause )
				{
					GameOverIsWin = true;
					GameObjectShowPass(true);
					gameManager.ShowGamePass();
				}else if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
				{
					
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( GameOverStype == 2 && ( GameOverObject == null || GameOverObject.curHp <= 0 ) )
				{
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( enemyEnemyAI == null || enemyEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =true;
						GameObjectShowPass(true);
						gameManager.ShowGamePass();
					}
				}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}
				}
				
				break;
			case 4:			//4:   执行面板EnemyAI 数目为0
				// Rule 4 wins when GamePassObject dies or is missing, and that check comes before
				// any loss check.
				if( GamePassObject == null || GamePassObject.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin = true;
						GameObjectShowPass(true);
						gameManager.ShowGamePass();
					}
				}else
				{
					
					if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
					{
						
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}else if( GameOverStype == 2  )
					{
						if( GameOverObject == null || GameOverObject.curHp <= 0 )
						{
							GameOverIsWin =false;
							GameObjectShowPass(false);
							gameManager.ShowGamePass();
						}else
						{
							if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
							{
								if( !GameManager.isGamePause )
								{
									GameOverIsWin =false;
									GameObjectShowPass(false);
									gameManager.ShowGamePass();
								}
							}
						}
						
					}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
					{
						if( !GameManager.isGamePause )
						{
							GameOverIsWin =false;
							GameObjectShowPass(false);
							gameManager.ShowGamePass();
						}
					}
				}				
				break;
			case 5:		//5:   消灭数量达到
				// Rule 5 compares the shared kill counter with the target. On level 1 while script
				// slot 0 is 11, it only writes slot 1 (1 for a win, 2 for a loss) and does not end
				// the match itself.
				if( playerkill >= GamePassParameter )
				{
					if (GUIControler.GameSelectLevel == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 11) {
						ScriptGlobleDate.Script_LocalSystemVariates[1] = 1 ;
					}else
					{
						GameOverIsWin = true;
						GameObjectShowPass(true);
						gameManager.ShowGamePass();
					}
				}else if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
				{
					if (GUIControler.GameSelectLevel == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 11) {
						ScriptGlobleDate.Script_LocalSystemVariates[1] = 2 ;
					}else
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}
				}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						if (GUIControler.GameSelectLevel == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 11) {
							ScriptGlobleDate.Script_LocalSystemVariates[1] = 2 ;
						}else
						{
							GameOverIsWin =false;
							GameObjectShowPass(false);
							gameManager.ShowGamePass();
						}
					}
				}
				
				break;
			case 6:		//6:   最大距离达到
				// With loss type 4, GameOverParameter is a countdown in seconds drained here each
				// frame. With a value of 60, the player loses after 60 seconds of play unless the
				// distance target is reached first.
				if(  GameOverStype == 4)
				{
					GameOverParameter -= Time.deltaTime;
				}
				if( GamePassMaxDistance >=  GamePassParameter && !GameManager.isGamePause)
				{
					GameOverIsWin = true;
					GameObjectShowPass(true);
					gameManager.ShowGamePass();
				}else if(  GameOverStype == 4 && GameOverParameter <= 0)
				{
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( GameOverStype == 3 && IsCobjectAllDie(((int)GameOverParameter)) == 0 )
				{
					
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
				{
					
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}
				}
				
				break;
			case 7:		//7:   困住敌人数量达到
				// Rule 7 wins once the trapped-enemy count reaches GamePassParameter.
				if( GamePassParameter <= PlayerTrapEnemyNum && !GameManager.isGamePause )
				{
					GameOverIsWin = true;
					GameObjectShowPass(true);
					gameManager.ShowGamePass();
				}else if(  GameOverStype == 1 && GamePassMinDistance <= GameOverParameter )
				{
					
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( GameOverStype == 2 && ( GameOverObject == null || GameOverObject.curHp <= 0 ) )
				{
					GameOverIsWin =false;
					GameObjectShowPass(false);
					gameManager.ShowGamePass();
				}else if( enemyEnemyAI == null || enemyEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =true;
						GameObjectShowPass(true);
						gameManager.ShowGamePass();
					}
				}else if( playerEnemyAI == null || playerEnemyAI.curHp <= 0 )
				{
					if( !GameManager.isGamePause )
					{
						GameOverIsWin =false;
						GameObjectShowPass(false);
						gameManager.ShowGamePass();
					}
				}
				
				break;
			}
		}
		
	}

	/// <summary>
	/// Returns the number of matching living soldiers rather than a flag, so callers test it for
	/// zero. Before 10 seconds of GameTime it returns 1, so loss type 3 cannot trigger then.
	/// </summary>
	int IsCobjectAllDie(int AllEnemyID)
	{
		int result = 0;
		if( GameTime >= 10)
		{
			GameObject[] Cobject = GameObject.FindGameObjectsWithTag("Player");
			
			foreach (GameObject x in Cobject) {	//进行5个兵种的循环
				EnemyAI xEnemyAI = x.GetComponent<EnemyAI>();
				// Only froceID 0 soldiers are counted, the side that GameObjectShowPass gives
				// setWin on a win; trapped soldiers are never counted as alive.
				if( xEnemyAI.froceID == 0 && xEnemyAI.AllEnemyID == AllEnemyID && !xEnemyAI.isTrap )
				{
					if(xEnemyAI.EnemyID == 0 || xEnemyAI.EnemyID == 1 || xEnemyAI.EnemyID == 2 || xEnemyAI.EnemyID == 3 || xEnemyAI.EnemyID == 4 )
					{
						if( xEnemyAI.curHp > 0)
						{
							result += 1;
						}
					}
				}
			}
			
		}else
		{
			result =1;
		}
		
		return result;
	}


	//显示游戏界面
	void GameObjectShowPass(bool isWin)
	{
		// Hides the in-game UI, then sets the outcome on every Player-tagged unit except EnemyID
		// 6: froceID 0 units share the player's result and all others get the opposite.
		GameRunUI.SetActiveRecursively(false);
		GameObject[] Cobject = GameObject.FindGameObjectsWithTag("Player");
		foreach (GameObject x in Cobject) {
			EnemyAI xEnemyAI = x.GetComponent<EnemyAI>();
			if( xEnemyAI.EnemyID != 6)
			{
				if( isWin )
				{
					if( xEnemyAI.froceID == 0)
					{
						xEnemyAI.setWin();
					}else
					{
						xEnemyAI.setFail();
					}
				}else{
					if( xEnemyAI.froceID == 0)
					{
						xEnemyAI.setFail();
					}else{
						xEnemyAI.setWin();
					}
				}
			}
		}

	}

	/// <summary>
	/// Cached in Start from the two castles; a missing or destroyed component counts as zero hp in
	/// every check.
	/// </summary>
	private EnemyAI playerEnemyAI;
	private EnemyAI enemyEnemyAI;
	private GameManager gameManager;
	
}
