/*
 * Runs a title menu with a start panel and a save panel of three slots, each showing a new-game
 * button or a saved entry with delete button, diamond count, chapter and cleared-level count.
 * StartGame swaps panels and calls InitGameRecord, which reads each slot through PlayerPrefsX and
 * RecordGameDate. CheckBigLevel and CheckLevel load a slot into BigMapControler's static unlock
 * tables before reading them, so each call overwrites those tables. Deletion takes two steps:
 * SaveDelete opens a confirm dialog tagged 6, 7 or 8, and a nonzero static DeleteSave (1 to 3)
 * makes Update delete that record and refresh the slots.
 */
using UnityEngine;

public class GameMainMeun : MonoBehaviour {
	
	/// <summary>
	/// True while the save panel is shown; Escape or Home then returns to the start panel.
	/// </summary>
	public static bool IsMainMeun = false;
	
	public GameObject MainStart;
	public GameObject MainSave;

	public GameObject NewSaveButton1;
	public GameObject NewSaveButton2;
	public GameObject NewSaveButton3;
	
	public GameObject SaveButton1;
	public GameObject SaveButton2;
	public GameObject SaveButton3;	
	
	public GameObject DelectButton1;
	public GameObject DelectButton2;
	public GameObject DelectButton3;
	
	public UILabel SaveButton1Golds;
	public UILabel SaveButton1BigLevel;
	public UILabel SaveButton1Level;
	
	public UILabel SaveButton2Golds;
	public UILabel SaveButton2BigLevel;
	public UILabel SaveButton2Level;
	
	public UILabel SaveButton3Golds;
	public UILabel SaveButton3BigLevel;
	public UILabel SaveButton3Level;
       
    public UISprite UIButtonStart;
    public UISprite UIButtonNetWork;
    public UISprite UIButtonShop;
    public UISprite UIButtonBack;
    public UISprite[] UIButtonNewGame;
    
    private bool IsMoveUp = false;
    private bool IsMoveDown = false;
	public static bool AnimationIsOver = false;
    /// <summary>
    /// Collider sizes captured in Start so Update can restore them after a dialog has zeroed them.
    /// </summary>
    private Vector3 UIButtonStartSize = new Vector3(0,0,0);
    private Vector3 UIButtonNetWorkSize = new Vector3(0,0,0);
    
    /// <summary>
    /// Slot whose record Update deletes: 1 to 3 select GameName1 to 3; any other positive value is
    /// just reset to 0.
    /// </summary>
    public static int DeleteSave = 0;
    
    private GUIControler gui;
	/// <summary>
	/// Drives the tint of the third new-game button in Update.
	/// </summary>
	public static bool UnLockCrazy = false;
    
	void Start () 
	{
        gui = GameObject.Find("GameUI").GetComponent<GUIControler>();
		// The statics are reset here because static fields keep their values across scene loads.
		MainSave.SetActiveRecursively(false);
		AnimationIsOver = true;
		DeleteSave = 0;
		IsMainMeun=false;
		UnLockCrazy = false;
		
		UIButtonStart.spriteName = "MainMeunStart1";
		UIButtonNetWork.spriteName = "MainMeunNetWork1";
		UIButtonShop.spriteName = "MainMeunShop1";
		UIButtonBack.spriteName = "MainMeunBack";
		UIButtonNewGame[0].spriteName = "MainMeunNew";
		UIButtonNewGame[1].spriteName = "MainMeunNew2";
		UIButtonNewGame[2].spriteName = "MainMeunNew3";
        UIButtonStartSize = UIButtonStart.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        UIButtonNetWorkSize = UIButtonNetWork.gameObject.transform.parent.GetComponent<BoxCollider>().size;
	}
	
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            if (IsMainMeun)
            {
                GameBack();
            }
        }
        
        // At most one deletion is handled per frame, and the slots are redrawn right after it.
        if (DeleteSave > 0)
        {
            switch (DeleteSave)
            {
                case 1:
                    RecordGameDate.DeleteRecord(RecordGameDate.GameName1);
                    InitGameRecord();
                    break;
                case 2:
                    RecordGameDate.DeleteRecord(RecordGameDate.GameName2);
                    InitGameRecord();
                    break;
                case 3:
                    RecordGameDate.DeleteRecord(RecordGameDate.GameName3);
                    InitGameRecord();
                    break;
            }
            DeleteSave = 0;
        }
		
		// Grey (0.388) marks the option as locked and white as unlocked; this runs every frame, so
		// it overrides any tint set elsewhere.
		if (UnLockCrazy)
		{
			UIButtonNewGame[2].color = new Color(1,1,1);	
		}
		else
		{
			UIButtonNewGame[2].color = new Color(0.388f,0.388f,0.388f);	
		}
		
		// A zero-size collider cannot be hit, so taps on the start and network buttons are ignored
		// while a dialog is open.
		if (GameManager.isGameDialog == true)
        {
            UIButtonStart.gameObject.transform.parent.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
            UIButtonNetWork.gameObject.transform.parent.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
        }
        else
        {
            UIButtonStart.gameObject.transform.parent.GetComponent<BoxCollider>().size = UIButtonStartSize;
            UIButtonNetWork.gameObject.transform.parent.GetComponent<BoxCollider>().size = UIButtonNetWorkSize;
        }
	}
	
	void InitGameRecord()
	{
		// Slots are handled alike: an existing record shows the delete button and saved entry with
		// its labels, and a missing one shows only the new-game button.
		if (PlayerPrefsX.HasKey(RecordGameDate.GameName1))
		{
			DelectButton1.SetActiveRecursively(true);
			NewSaveButton1.SetActiveRecursively(false);
			SaveButton1.SetActiveRecursively(true);
			SaveButton1Golds.text = GlobalGameDate.GetRecordDiamondCount(RecordGameDate.GameName1).ToString();
            SaveButton1BigLevel.text = CheckBigLevel(RecordGameDate.GameName1).ToString();
            SaveButton1Level.text = CheckLevel(RecordGameDate.GameName1).ToString();
		}
		else
		{
			DelectButton1.SetActiveRecursively(false);
			SaveButton1.SetActiveRecursively(false);
			NewSaveButton1.SetActiveRecursively(true);
		}
		
		
		if (PlayerPrefsX.HasKey(RecordGameDate.GameName2))
		{
			DelectButton2.SetActiveRecursively(true);
			NewSaveButton2.SetActiveRecursively(false);
			SaveButton2.SetActiveRecursively(true);
			SaveButton2Golds.text = GlobalGameDate.GetRecordDiamondCount(RecordGameDate.GameName2).ToString();
            SaveButton2BigLevel.text = CheckBigLevel(RecordGameDate.GameName2).ToString();
            SaveButton2Level.text = CheckLevel(RecordGameDate.GameName2).ToString();
		}
		else
		{
			DelectButton2.SetActiveRecursively(false);
			SaveButton2.SetActiveRecursively(false);
			NewSaveButton2.SetActiveRecursively(true);
		}
		
		               
		if (PlayerPrefsX.HasKey(RecordGameDate.GameName3))
		{
			DelectButton3.SetActiveRecursively(true);
			// Having a third save unlocks the option.
			UnLockCrazy = true;
			NewSaveButton3.SetActiveRecursively(false);
			SaveButton3.SetActiveRecursively(true);
			SaveButton3Golds.text = GlobalGameDate.GetRecordDiamondCount(RecordGameDate.GameName3).ToString();
            SaveButton3BigLevel.text = CheckBigLevel(RecordGameDate.GameName3).ToString();
            SaveButton3Level.text = CheckLevel(RecordGameDate.GameName3).ToString();
		}
		else
		{
			// With no third save, the option unlocks if slot 1 has 30 or more cleared levels or
			// slot 2 has 20 or more; for example, 31 in slot 1 unlocks it.
			if(CheckLevel(RecordGameDate.GameName1) >= 30 || CheckLevel(RecordGameDate.GameName2) >= 20)
			{
				UnLockCrazy = true;
			}
			else
			{
				UnLockCrazy = false;
				UIButtonNewGame[2].color = new Color(0.388f,0.388f,0.388f);
			}

			DelectButton3.SetActiveRecursively(false);
			SaveButton3.SetActiveRecursively(false);
			NewSaveButton3.SetActiveRecursively(true);
		}
	}
	
	/// <summary>
	/// Returns 3 if BigLevelUnLock[2] and LevelUnLock[2,9] both equal 2, 2 if only
	/// BigLevelUnLock[2] does, 1 if BigLevelUnLock[1] does, else 0; for example, [1] equal to 2
	/// with [2] equal to 1 gives 1.
	/// </summary>
	int CheckBigLevel(string GameName)
	{
		RecordGameDate.InitLevel(GameName);
        int bigLevel = 0;
		
		if (BigMapControler.BigLevelUnLock[2] == 2 && BigMapControler.LevelUnLock[2,9] == 2)
		{
			bigLevel = 3;
		}
        else if( BigMapControler.BigLevelUnLock[2] == 2 )
        {
			bigLevel = 2;
        }
        else if( BigMapControler.BigLevelUnLock[1] == 2 )
        {
			bigLevel = 1;
        }
        else
        {
            bigLevel = 0;
        }
        return bigLevel;
	}
	
    /// <summary>
    /// Counts every LevelUnLock entry equal to 2 across all rows and columns; rows with 10, 4 and 0
    /// such entries give 14.
    /// </summary>
    int CheckLevel(string GameName)
    {
		RecordGameDate.InitLevel(GameName);
        int clearedCount = 0;
        for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(0); j++)
        {
            for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(1); i++)
            {
                if (BigMapControler.LevelUnLock[j,i] == 2)
                {
                    clearedCount++;
                }
            }
        }
        return clearedCount;
    }
    
	void StartGame () 
	{
        // Each menu action returns early while a dialog is open.
        if (GameManager.isGameDialog == true)
        {
			return;	
        }
		IsMainMeun = true;
		MainStart.SetActiveRecursively(false);
		MainSave.SetActiveRecursively(true);
		
		InitGameRecord();
	}
	
	void GameBack () 
	{
        if (GameManager.isGameDialog == true)
        {
			return;	
        }
		IsMainMeun = false;
		MainSave.SetActiveRecursively(false);
		MainStart.SetActiveRecursively(true);
    }
	
	void SaveDelete1 () 
	{
        if (GameManager.isGameDialog == true)
        {
			return;	
        }
		if (PlayerPrefsX.HasKey(RecordGameDate.GameName1))
		{
            // Dialog types 6, 7 and 8 stand for slots 1, 2 and 3, and a dialog is offered only
            // when that slot has a record.
            ShowSure(6);
		}
	}
	
	void SaveDelete2 () 
	{
        if (GameManager.isGameDialog == true)
        {
			return;	
        }
		if (PlayerPrefsX.HasKey(RecordGameDate.GameName2))
		{
			ShowSure(7);	
		}
	}
	
	void SaveDelete3 () 
	{
        if (GameManager.isGameDialog == true)
        {
			return;	
        }
		if (PlayerPrefsX.HasKey(RecordGameDate.GameName3))
		{
            ShowSure(8);
		}
	}
			
	void ShowSure (int Index) 
	{
        // Opens the confirmation dialog with fixed text and tags it with the slot's type.
        GameObject sudlg = gui.SureDeleteDialog();
        DialogText dtext = sudlg.GetComponent<DialogText>();
		dtext.textlabel.text = "アーカイブを削除しますか？";
        dtext.DilaTextType = Index;
    }
}
