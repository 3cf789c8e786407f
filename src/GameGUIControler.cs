/*
 * Switches the in-game UI by instantiating GUIObjects prefabs by index under GUIParent.
 * SetGUIEnable replaces the tracked panels and records the prefab name in CurrentGUIName, which
 * the Escape/Home handling uses to open or close pause and skill panels. CreateGUIPrefab adds
 * untracked overlays. ShowDialog and ShowTaskDialog hide GameRunGroup behind panel 12 and set the
 * static ShowBlack flag; Update restores the game view once ShowBlack is cleared. Most Show
 * methods also set GameManager's static dialog and pause flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameGUIControler : MonoBehaviour {
	private GameObject GameRunUI;
	public GameObject[] GUIObjects;
	public Transform GUIParent;
	public Camera UICamera;
	
	public PlayingGUIManager playerManager;
	
	private string CurrentGUIName;
	
	public GameObject[] SkillObject;
	
	private GameManager gameManager;
	
	private bool IsShowBlack;
	public GameObject GameRunGroup;
	
	public static bool ShowBlack=false;
	
	private List<GameObject> m_InstanceGUIList = new List<GameObject>();
	
	static Dictionary<string, int> ds;
	
	void Awake()
	{
		
	}
	void Start () {
		gameManager = Camera.mainCamera.GetComponent<GameManager>();
		
		// For levels below 31, clears this level's purchased attack, defence and enemy-attack
		// entries in the arrays for the current AI level, 0, 1 or 2.
		if(GUIControler.GameSelectLevel < 31)
		{
			if(GameManager.EnenmyAILevel == 0)
			{
				ReadyControler.PurchasedAttackLevelEasy[GUIControler.GameSelectLevel]=0;
				ReadyControler.PurchasedDefLevelEasy[GUIControler.GameSelectLevel]=0;
				ReadyControler.PurchasedEnemyAttackLevelEasy[GUIControler.GameSelectLevel]=0;
			}
			else if(GameManager.EnenmyAILevel == 1)
			{
				ReadyControler.PurchasedAttackLevelNormal[GUIControler.GameSelectLevel]=0;
				ReadyControler.PurchasedDefLevelNormal[GUIControler.GameSelectLevel]=0;
				ReadyControler.PurchasedEnemyAttackLevelNormal[GUIControler.GameSelectLevel]=0;
			}
			else if(GameManager.EnenmyAILevel == 2)
			{
				ReadyControler.PurchasedAttackLevelHard[GUIControler.GameSelectLevel]=0;
				ReadyControler.PurchasedDefLevelHard[GUIControler.GameSelectLevel]=0;
				ReadyControler.PurchasedEnemyAttackLevelHard[GUIControler.GameSelectLevel]=0;
			}
		}
		
		// CurTaskID is 1-based. An unfinished (state 0) task of type 4, 5 or 8 has its saved count
		// reset when a level starts.
		if(GameTaskControler.CurTaskID>0)
		{
			if(GameTaskControler.CurTask[GameTaskControler.CurTaskID-1]==GameTaskControler.TaskID4
				|| GameTaskControler.CurTask[GameTaskControler.CurTaskID-1]==GameTaskControler.TaskID5
				|| GameTaskControler.CurTask[GameTaskControler.CurTaskID-1]==GameTaskControler.TaskID8)
			{
				if(GameTaskControler.CurTaskState[GameTaskControler.CurTaskID-1] == 0)
				{
					GameTaskControler.CurTaskCount = 0;
					PlayerPrefsX.SetInt(GameTaskControler.TaskCount, GameTaskControler.CurTaskCount); 
				}
			}
		}
		
		ShowStart();
	}
	
	void Update () {
		// IsShowBlack marks that this instance raised the black panel. When another script clears
		// ShowBlack, the game view returns and the tracked panels are destroyed.
		if(IsShowBlack && !ShowBlack)
		{
			IsShowBlack = false;
			
			GameRunGroup.SetActiveRecursively(true);
			
			DestroyAllGUIs();
		
			CurrentGUIName = "GameRun_Group";
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.Home))
		{
			Debug.Log(CurrentGUIName);
			// These cases match prefab names, because SetGUIEnable copies GUIObjects[id].name into
			// CurrentGUIName.
			switch(CurrentGUIName)
			{
				case "GameRun_Group":
					if(!GameManager.isGameDialog)
					{
						GameManager.isGamePause = true;
						ShowPause();
					}
				break;
				case "Pause_Group":
				case "HumanSkill_Group":
				case "ElvesSkill_Group":
				case "OrcsSkill_Group":
					if(!GameManager.isGameDialog)
					{
						ClosePause();
						GameManager.isGamePause = false;
						gameManager.isShowSkill = false;
					}
				break;
			}
		}
		
	}
	void ShowStart(){
		CurrentGUIName = "GameRun_Group";
	}	
	#region PublicFunction
	
	public void CloseGameRunUI(){
	}
	
	public void showGameFail(){
		GameManager.isGameDialog=true;
		GameManager.isGamePause=true;
		CreateGUIPrefab(16);
	}
	
	public void ShowSkill(){
		playerManager.SetSkillButtonVisible(false);
		
		// Force 0 maps to panel 2, force 2 to panel 3 and force 1 to panel 4.
		if(GameManager.PlayerSelectForce==0){			
			SetGUIEnable(2);
		}else if(GameManager.PlayerSelectForce==2){			
			SetGUIEnable(3);
		}else if(GameManager.PlayerSelectForce==1){			
			SetGUIEnable(4);
		}
	}
	
	public void ShowGamePass(){
			
		SetGUIEnable(5);
	}
	
	public void ShowPause(){
		playerManager.SetSkillButtonVisible(false);
		SetGUIEnable(1);
	}
	
	public GameObject  ShowShop(){
		GameManager.isGameDialog=true;
		GameManager.isGamePause=true;
		playerManager.SetSkillButtonVisible(false);
		return SetGUIEnable(13);
	}
	
	public void ShowReward(){
		
		GameManager.isGameDialog=true;
		GameManager.isGamePause=true;
		CreateGUIPrefab(14);
	}
	public void ShowGift(){
		GameManager.isGameDialog=true;
		GameManager.isGamePause=true;
		CreateGUIPrefab(15);
	}
	
	public GameObject ShowSureDialog(){
		GameManager.isGameDialog=true;
		return CreateGUIPrefab(6);
	}
	/// <summary>
	/// 0：攻击，1：防御,2：NPC多状态,3：强弱
	/// </summary>
	public GameObject ShowDialog(int place)
	{
		
        if (gameManager.isShowSkill)
        {
          gameManager.isShowSkill = false;
          ClosePause();
 
        }
		GameManager.isGameDialog=true;
		// The black panel is raised only once while ShowBlack stays set.
		if(!ShowBlack)
		{
			IsShowBlack = true;
			ShowBlack = true;
			GameRunGroup.SetActiveRecursively(false);
			SetGUIEnable(12);
		}
		GameObject m_dialogObject = null;
		switch (place)
		{
            case 0:
                m_dialogObject = CreateGUIPrefab(7);
			break;
            case 1:
                m_dialogObject = CreateGUIPrefab(8);
			break;
            case 2:
                m_dialogObject = CreateGUIPrefab(9);
				break;
            case 3:
                m_dialogObject = CreateGUIPrefab(10);
				break;
        }
        return m_dialogObject;
	}
	
	public GameObject ShowTaskDialog()
	{
		
        if (gameManager.isShowSkill)
        {
          gameManager.isShowSkill = false;
          ClosePause();
 
        }
		GameManager.isGameDialog=true;
		if(!ShowBlack)
		{
			IsShowBlack = true;
			ShowBlack = true;
			GameRunGroup.SetActiveRecursively(false);
			SetGUIEnable(12);
		}
		return CreateGUIPrefab(11);
	}
	
	public void ClosePause(){
		playerManager.SetSkillButtonVisible(true);
		
		DestroyAllGUIs();
		CurrentGUIName = "GameRun_Group";
	}
	#endregion
	#region BaseFunction
	
	/// <summary>
	/// Example: SetGUIEnable(1) destroys every tracked panel, creates the pause prefab, sets
	/// CurrentGUIName to its name and tracks it for the next switch.
	/// </summary>
	public GameObject SetGUIEnable(int id){
		DestroyAllGUIs();
		GameObject GUIObject = Instantiate(GUIObjects[id]) as GameObject;
		GUIObject.name = CurrentGUIName = GUIObjects[id].name;		
		GUIObject.transform.parent = GUIParent;
		GUIObject.transform.localPosition = Vector3.zero;
		GUIObject.transform.localScale = Vector3.one;
		m_InstanceGUIList.Add(GUIObject);
		return GUIObject;
	}
	
	public void DestroyAllGUIs()
	{
		foreach(GameObject GUIObject in m_InstanceGUIList)
		{
			Destroy(GUIObject);
		}
		// The list is replaced after destroying, so it is empty for the next switch.
		m_InstanceGUIList = new List<GameObject>();
	}
	
	/// <summary>
	/// Unlike SetGUIEnable, this does not track the instance or change CurrentGUIName, so
	/// DestroyAllGUIs leaves it alone.
	/// </summary>
	public GameObject CreateGUIPrefab(int id)
	{
		GameObject GUIObject = Instantiate(GUIObjects[id]) as GameObject;
		GUIObject.name = GUIObjects[id].name;
		GUIObject.transform.parent = GUIParent;
		GUIObject.transform.localPosition = Vector3.zero;
		GUIObject.transform.localScale = Vector3.one;
		return GUIObject;
	}
	
	public void ShowGameRunUI(int id){
		GameRunUI = Instantiate(GUIObjects[id]) as GameObject;
		GameRunUI.name = GUIObjects[id].name;
		GameRunUI.transform.parent = GUIParent;
		GameRunUI.transform.localPosition = Vector3.zero;
		GameRunUI.transform.localScale = Vector3.one;
	}
	#endregion
}
