/*
 * Holds static game-wide flags for pause, open dialog, reload, return to menu and the skill
 * prompt, which other scripts read. UI button handlers change those flags and call the
 * GameGUIControler found at Start. Confirmation dialogs go through SureText, which opens one only
 * when none is open, sets isGameDialog and isGamePause, and can attach a method name with this
 * object as target. Update accumulates game-speed-scaled time and, on level 4, shows a one-time
 * hint after 90 units.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public GameGUIControler NUIManager;
	
	public static int EnenmySelectForce = 0;
    public static int PlayerSelectForce = 0;
    public static bool PlayerSelectForce2 = false;
    public static bool EnenmySelectForce2 = false;
    public static int EnenmyAILevel = 0;
	
	public static bool isGamePause;
	/// <summary>
	/// While true, most actions here and in the main menu ignore input.
	/// </summary>
	public static bool isGameDialog;
	public static bool isBackLevel;
	private float timecontrol;
    /// <summary>
    /// 0 until the level 4 hint has been shown; Start resets it, so the hint appears at most once
    /// per scene load.
    /// </summary>
    public static int isUseSkill = 0;
	public bool isShowSkill = false;
	
	public static bool isReload = false;
	public static bool isBack;
	
	void Start () 
	{
		NUIManager = GameObject.Find ("GameGUIControler").GetComponent<GameGUIControler>();
        isReload = false;
		isBack = false;
        isUseSkill = 0;
	}
	
	void Update () 
	{
		if (ScriptGlobleDate.ScriptIsRunning) return;
			
		// Scaled by gamespeed, so at gamespeed 2 the 90 threshold is reached after 45 seconds; no
		// time accumulates while a script runs.
		timecontrol += Time.deltaTime * EnemyAI.gamespeed;
		if (timecontrol >= 90 && GUIControler.GameSelectLevel == 4 && isUseSkill == 0)
		{
			isUseSkill = 1;
			SureText("軍事の生産を加速する[FF0000]“お得な福袋”[-]を使用する，敵の多くを破壊する[FF0000]“流星火雨”[-]を使用",-1,string.Empty);
		}
	}
	
	public void GamePause()
	{
		// Pause toggles only when no script, dialog or teaching is active.
		if (!ScriptGlobleDate.ScriptIsRunning && !isGameDialog && !PlayingGUIManager.IsInTeaching)
		{
			if (isGamePause == false)
			{
				isShowSkill = false;
				isGamePause = true;
				NUIManager.CloseGameRunUI();
				NUIManager.ShowPause();
			}
			else
			{
				isShowSkill = false;
				isGamePause = false;
				NUIManager.ClosePause();
			}
		}
	}
	
	public void Back_MainMenu()
	{
		if (!isGameDialog)
		{
			isGameDialog = true;
			GameObject sudlg = NUIManager.ShowSureDialog();
			DialogText dtext = sudlg.GetComponent<DialogText>();
		    dtext.textlabel.text = "メイン画面に逃げる";
		}
	}
	
	public void Back_MainMenuQuit()
	{
        // Clears the static flags before loading the menu scene, since they survive the scene
        // change.
        isGamePause = false;
        isGameDialog = false;
		ScriptGlobleDate.ScriptIsRunning = false;
		
		isShowSkill = false;
		isBackLevel = true;
		Application.LoadLevel("uiscene");
	}
	
	private void SureText(string showtext,int Texttype,string functionName)
	{
		if (!isGameDialog)
		{
			isGameDialog = true;
			isGamePause = true;
			GameObject sudlg = NUIManager.ShowSureDialog();
			DialogText dtext = sudlg.GetComponent<DialogText>();
		    dtext.textlabel.text = showtext;
		    dtext.functionName = functionName;
		    dtext.target = this.gameObject;
		    dtext.DilaTextType = Texttype;
		}
	}
	
	public void ShowSkill()
	{
        //教學中打開技能選擇
        if (PlayingGUIManager.IsInTeaching)
        {
            // During teaching, level 1 at script step 5 or 9, or level 2, opens the skill panel;
            // the later toggle then does nothing because IsInTeaching blocks it.
            if (GUIControler.GameSelectLevel == 1 && (ScriptGlobleDate.Script_LocalSystemVariates[0] == 5))
            {
				if (isShowSkill == false) 
				{
					isGamePause = false;
					isShowSkill = true;
					NUIManager.ShowSkill();
				}
            }
            else if (GUIControler.GameSelectLevel == 1 && (ScriptGlobleDate.Script_LocalSystemVariates[0] == 9))
            {
				if (isShowSkill == false) 
				{
					isGamePause = false;
					isShowSkill = true;
					NUIManager.ShowSkill();
				}
            }
            else if (GUIControler.GameSelectLevel == 2)
			{
				if (isShowSkill == false) 
				{
					isGamePause = false;
					isShowSkill = true;
					NUIManager.ShowSkill();
				}
			}
        }
		if (PlayingGUIManager.ShowTeaching && GUIControler.GameSelectLevel == 1)
        {
			SureText("一時的に利用できない",-1,string.Empty);
            return;
        }
		if (GUIControler.GameSelectLevel == 18 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0)
		{
			SureText("一時的に利用できない",-1,string.Empty);
			return;
		}
			
		if (!isGameDialog && !isGamePause && !ScriptGlobleDate.ScriptIsRunning && !PlayingGUIManager.IsInTeaching)
		{
			// Outside teaching, level 1 allows the panel only at script step 5 or from 9 on, and
			// other levels always allow it; a blocked request shows a dialog instead.
			if ( (GUIControler.GameSelectLevel == 1 && (ScriptGlobleDate.Script_LocalSystemVariates[0] == 5 || ScriptGlobleDate.Script_LocalSystemVariates[0] >= 9)) || GUIControler.GameSelectLevel != 1)
			{
				if (isShowSkill == false) 
				{
					isGamePause = false;
					isShowSkill = true;
					NUIManager.ShowSkill();
				}
				else
				{
					isShowSkill = false;
					NUIManager.ClosePause();
				}
			}
			else
                SureText("一時的に利用できない",-1,string.Empty);
		}
	}
	
	private void GameRestartOk()
	{
        isGamePause = false;
		isShowSkill = false;
        // Levels up to 30 reset the saved game under NewGameName before the reload flags are
        // raised.
        if (GUIControler.GameSelectLevel <= 30)
        {
            RecordGameDate.InitSaveGame(RecordGameDate.NewGameName);
        }
		isReload = true;
		GameOver.GameOverNow = true;
		NUIManager.ClosePause();
    }
	
	public void GameRestart () 
	{
		if (isGameDialog)
			return;
        // Restarting happens only through this dialog, whose type 100 carries GameRestartOk as its
        // callback name.
        SureText("失敗した？あきらめないで、再挑戦しましょう！",100,"GameRestartOk");
	}
	
	public void GameBack() {
        if (isGameDialog)
			return;
        isGamePause = false;
		isShowSkill = false;
        NUIManager.ClosePause();
    }
	
	public void ShowGamePass()
	{
		GameOver.IsGameOver = true;
		GameManager.isGamePause = true;
		isShowSkill = false;
		NUIManager.ShowGamePass();
	}
	
	public void CloseUI() 
	{
		isGamePause = false;
		isShowSkill = false;
		NUIManager.ClosePause();
	}
	
	public void GameRate()
	{
		Application.OpenURL("market://details?id=com.BrideZo.Legions.en");
	}
	
	public void MoreGames()
	{
        Application.OpenURL("market://details?id=com.BrideZo.Legions.en");
	}
}
