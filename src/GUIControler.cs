/*
 * Drives the menu scene's screen flow: it instantiates one full-screen GUI prefab at a time from
 * GUIObjects by index, places dialog prefabs over it, and sends button callbacks and the back key
 * to the next screen. Start resets shared static flags and loads saved data, then ShowStart reads
 * one-shot flags left by the game scene to pick the first screen. CurrentGUIName is set from the
 * prefab name in SetGUIEnable, and Update and the back handlers switch on it. PreGUIName lets the
 * shop return to where it came from. GameManager.isGameDialog works as a modal lock: dialog
 * openers set it, and most handlers return early while it is true.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class GUIControler : MonoBehaviour
{
    /// <summary>
    /// Holds the instance made by ShowGameRunUI; it is not added to m_InstanceGUIList, so
    /// DestroyAllGUIs leaves it alone.
    /// </summary>
    private GameObject GameRunUI;
    /// <summary>
    /// Prefab table indexed by the ids passed to SetGUIEnable and CreateGUIPrefab, so the Inspector
    /// order must match them; the code pairs 0 with the main menu, 2 with map select, 4/5/6 with
    /// BigMap1/2/3, 7 with NetWorkPlay, 13 with the shop and 18 with the ready screen.
    /// </summary>
    public GameObject[] GUIObjects;
    public Transform GUIParent;
    public Camera UICamera;
    /// <summary>
    /// Holds the instance name, which is copied from the prefab name; renaming a prefab therefore
    /// changes which case in Update and Game_ShopBack matches.
    /// </summary>
    private string CurrentGUIName;
    private string PreGUIName;
    /// <summary>
    /// Static so the choice survives the trip to the game scene and back. Story levels are 1–30
    /// (force × 10 + button number) and network matches are 31–36; new int() is 0.
    /// </summary>
    public static int GameSelectLevel = new int();
    /// <summary>
    /// Shared with GameBgMusic, which toggles it and picks the map button sprite from it.
    /// </summary>
    public static bool IsOpenGameMap = true;

    private GameMusicAudioContronler m_GameAudioControler;
    private MiPayControler Mipay;

    /// <summary>
    /// Backdrop made by ShowDialog; ShowReady destroys it before opening the ready screen.
    /// </summary>
    private GameObject showblack;

    /// <summary>
    /// Only screens from SetGUIEnable are tracked; dialogs from CreateGUIPrefab survive a screen
    /// switch.
    /// </summary>
    private List<GameObject> m_InstanceGUIList = new List<GameObject>();
    /// <summary>
    /// Enemy force per story level, indexed by GameSelectLevel - 1; all three tables have 30
    /// entries. Example: level 13 reads index 12, which is 2.
    /// </summary>
    int[] RaceSelect = new int[]{0,0,0,
                                 1,2,2,2,
                                 1,2,1,2,2,2,2,
                                 1,0,0,1,0,0,2,
                                 2,1,1,0,1,2,0,
                                 1,0,
                                 };
    /// <summary>
    /// Copied into GameManager.PlayerSelectForce2 by BigMapLevel (1 gives true); every entry is 1.
    /// </summary>
    int[] PlayerRaceSelect = new int[]{1,1,1,
                                       1,1,1,1,
                                       1,1,1,1,1,1,1,
                                       1,1,1,1,1,1,1,
                                       1,1,1,1,1,1,1,
                                       1,1,
                                      };
    int[] EnemyRaceSelect = new int[30];

    /// <summary>
    /// Statics keep their values across scene loads, so the flags are reset here first. Saved data
    /// is read before ShowStart so the screen it builds sees it.
    /// </summary>
    void Start()
    {
        GlobalGameDate.N = 1;

        ScriptGlobleDate.ScriptIsRunning = false;
        GameGUIControler.ShowBlack = false;
        GameManager.isGameDialog = false;
        GameManager.isGamePause = false;
        EnemyAI.gamespeed = 1;
        UI_Skill.teachingTwo = 0;

        GameTaskControler.ReadTask();

        Mipay = GameObject.Find("AdsManager").GetComponent<MiPayControler>();
        m_GameAudioControler = GameObject.Find("GameAudioBg").GetComponent<GameMusicAudioContronler>();
        GlobalGameDate.ReadGameDate(RecordGameDate.GameName1);
        ShowStart();
    }

    /// <summary>
    /// The message argument is ignored; only the score panel flag is cleared.
    /// </summary>
    private void IsCloseScore(string msg)
    {
        GameScoreControler.IsShowOk = false;
    }

    void Update()
    {
        GlobalGameDate.DateLogic();
        // Ads are hidden on the main menu and shown on the map, big-map and network screens; other
        // screens keep the last value.
        switch (CurrentGUIName)
        {
            case "Main_menu":
                AdunionIns.ShowAds = false;
                break;
            case "Map_select":
                AdunionIns.ShowAds = true;
                break;
            case "BigMap1":
		    case "BigMap2":
		    case "BigMap3":
                AdunionIns.ShowAds = true;
                break;
			case "NetWorkPlay":
                AdunionIns.ShowAds = true;
                break;
        }
        // Unity reports the Android back button as Escape. An open dialog blocks every back action
        // here.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Backspace))
        {
            if (GameManager.isGameDialog)
            {
                return;
            }

            switch (CurrentGUIName)
            {
                case "Main_menu":
                    // Also blocked while GameMainMeun.IsMainMeun is true.
                    if (!GameManager.isGameDialog && !GameMainMeun.IsMainMeun)
                    {
                        Game_Exit();
                    }
                    break;
                case "Map_select":
                    MapBack();
                    break;
                case "BigMap1":
			    case "BigMap2":
			    case "BigMap3":
                    if (!GameManager.isGameDialog)
                    {
                        BigMapBack();
                    }
                    break;
                case "GameScore":
                    Game_ScoreBack();
                    break;
                case "NetWorkPlay":
                    MapBack();
                    break;
            }
        }
    }

    /// <summary>
    /// Checks three flags in a fixed order and clears each one so it acts only once: isReload
    /// reopens the ready screen, isBackLevel handles a retry, and isBack returns to the map the
    /// level came from. If none is set, the main menu opens.
    /// </summary>
    void ShowStart()
    {
        if (GameManager.isReload)
        {
            GameManager.isReload = false;
            // The name is set before ShowReady so SetGUIEnable records this map as PreGUIName.
            if (GameSelectLevel >= 31)
            {
                CurrentGUIName = "NetWorkPlay";
            }
            else if (GameManager.PlayerSelectForce == 0)
            {
                CurrentGUIName = "BigMap1";
            }
            else if (GameManager.PlayerSelectForce == 1)
            {
                CurrentGUIName = "BigMap2";
            }
            else if (GameManager.PlayerSelectForce == 2)
            {
                CurrentGUIName = "BigMap3";
            }
            ShowReady();
            return;
        }

        if (GameManager.isBackLevel)
        {
            GameManager.isBackLevel = false;
            // A value of 2 sets the purchased levels for this level and difficulty to 5, then goes
            // straight back to the ready screen.
            if (GameFailShop.IsBuyGameFail == 2)
            {

                if (GameManager.EnenmyAILevel == 0)
                {
                    ReadyControler.PurchasedAttackLevelEasy[GameSelectLevel] = 5;
                    ReadyControler.PurchasedDefLevelEasy[GameSelectLevel] = 5;
                    ReadyControler.PurchasedEnemyAttackLevelEasy[GameSelectLevel] = 5;
                }
                else if (GameManager.EnenmyAILevel == 1)
                {
                    ReadyControler.PurchasedAttackLevelNormal[GameSelectLevel] = 5;
                    ReadyControler.PurchasedDefLevelNormal[GameSelectLevel] = 5;
                    ReadyControler.PurchasedEnemyAttackLevelNormal[GameSelectLevel] = 5;
                }
                else if (GameManager.EnenmyAILevel == 2)
                {
                    ReadyControler.PurchasedAttackLevelHard[GameSelectLevel] = 5;
                    ReadyControler.PurchasedDefLevelHard[GameSelectLevel] = 5;
                    ReadyControler.PurchasedEnemyAttackLevelHard[GameSelectLevel] = 5;
                }
                if (GameSelectLevel >= 31)
                {
                    CurrentGUIName = "NetWorkPlay";
                }
                else if (GameManager.PlayerSelectForce == 0)
                {
                    CurrentGUIName = "BigMap1";
                }
                else if (GameManager.PlayerSelectForce == 1)
                {
                    CurrentGUIName = "BigMap2";
                }
                else if (GameManager.PlayerSelectForce == 2)
                {
                    CurrentGUIName = "BigMap3";
                }
                ShowReady();
                return;
            }

            // Otherwise a network level returns to the network screen, and a recorded failure
            // opens the shop over the player's map. A first attempt reopens that force's big map.
            if (GameSelectLevel >= 31)
            {
                SetGUIEnable(7);
            }
            else if (GamePassControler.GameFailTimes >= 1)
            {
                Game_Shop(GameManager.PlayerSelectForce);
            }
            else
            {
                if (GameManager.PlayerSelectForce == 0)
                {
                    NewGame1();
                }
                else if (GameManager.PlayerSelectForce == 1)
                {
                    NewGame2();
                }
                else
                {
                    NewGame3();
                }
            }
            return;
        }

        if (GameManager.isBack)
        {
            GameManager.isBack = false;
            // Example: level 14 fails the first test and passes the second, giving index 5. A
            // value below 1 also fails the first test and lands on index 5.
            if (GameSelectLevel >= 1 && GameSelectLevel <= 10)
            {
                SetGUIEnable(4);
            }
            else if (GameSelectLevel <= 20)
            {
                SetGUIEnable(5);
            }
            else if (GameSelectLevel <= 30)
            {
                SetGUIEnable(6);
            }
            else
            {
                SetGUIEnable(7);
            }
            InitNetWork.isShowGift = false;
            InitNetWork.isMainGiftOk = false;

            return;
        }
        // No return flag is set, so this is a fresh entry to the main menu.
        SetGUIEnable(0);
    }

    public void Game_Exit()
    {
        // Players with IsPayOK at 0 get a full-screen ad before the exit confirmation.
        if(MiPayControler.IsPayOK == 0)
        {
            MiPayControler.ShowGameGFFullAds();
        }

        GameObject go = SureDialog();
        DialogText dialog = go.GetComponent<DialogText>();
        dialog.DilaTextType = 1;
        dialog.textlabel.text = "ゲームを終了しますか？";
    }

    /// <summary>
    /// Spendable score is total earned minus spent, e.g. 500 - 120 = 380.
    /// </summary>
    private int InitScore()
    {
        int score = GlobalGameDate.ScoreCount - GlobalGameDate.ScoreUsedCount;
        return score;
    }

    /// <summary>
    /// InitLevel loads the named save into BigMapControler.LevelUnLock, then every cell equal to 2
    /// is counted; a grid holding three 2s returns 3.
    /// </summary>
    private int CheckLevel(string GameName)
    {
        RecordGameDate.InitLevel(GameName);
        int levelcount = 0;
        for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(0); i++)
        {
            for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(1); j++)
            {
                if (BigMapControler.LevelUnLock[i, j] == 2)
                {
                    levelcount += 1;
                }
            }
        }
        return levelcount;
    }

    public void Game_Title()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        // The lock is set before the score dialog is shown; finishInputName clears it on any
        // result other than 1.
        GameManager.isGameDialog = true;
        MiPayControler.ShowGameScoreUp(InitScore().ToString());
    }

    public void Game_GFButtonAds()
    {

        if (GameManager.isGameDialog)
        {
            return;
        }

        MiPayControler.ShowGameGFButtonAds();
    }

    public void Game_Privileged()
    {
        // The claim flag is re-read from prefs before the lock check, so TQ is current even when
        // the method returns early.
        if (PlayerPrefsX.HasKey(GlobalGameDate.T))
        {
            GlobalGameDate.TQ = PlayerPrefsX.GetInt(GlobalGameDate.T);
        }
        else
        {
            GlobalGameDate.TQ = 0;
        }
        if (GameManager.isGameDialog)
        {
            return;
        }

        // Once claimed (TQ 1), only the already-claimed notice is shown. finishPri writes the same
        // key.
        if (GlobalGameDate.TQ == 1)
        {
            Purchased();
            return;
        }

        GameManager.isGameDialog = true;
        MiPayControler.ShowGamePrivileged();
    }

    private void Purchased()
    {
        var go = SureDialog();
        var dialog = go.GetComponent<DialogText>();
        dialog.textlabel.text = "已领取！"; 
        dialog.DilaTextType = -1;
    }

    /// <summary>
    /// int.Parse throws on a result that is not an integer. On 1, the name and score are uploaded
    /// and prefab 20 opens, and the lock stays set; any other number releases it.
    /// </summary>
    public void finishInputName(string result)
    {
        if (int.Parse(result) == 1)
        {
            UpdateScore.SaveName = MiPayControler.GetSaveName();
            UpdateScore.UpdateOK = 1;
            MiPayControler.ScoreUpdate(InitScore().ToString());
            CreateGUIPrefab(20);
        }
        else
        {
            GameManager.isGameDialog = false;
        }
    }

    public void finishPri(string result)
    {
        if (int.Parse(result) == 1)
        {
            // Grants the rewards, then stores TQ under key T so Game_Privileged shows the claimed
            // notice afterwards. Both branches release the lock.
            GlobalGameDate.DiamondCount += 300;
            GlobalGameDate.IceDiskCount += 1;
            GlobalGameDate.FireDiskCount += 1;
            GlobalGameDate.GoldCount += 1;
            GlobalGameDate.StoneCount+= 1;
            GlobalGameDate.TQ = 1;
            PlayerPrefsX.SetInt(GlobalGameDate.T, GlobalGameDate.TQ);
            GlobalGameDate.SaveGameDate(string.Empty);
            GameManager.isGameDialog = false;
        }
        else
        {
            GameManager.isGameDialog = false;
        }
    }

    public void finishShare(string result)
    {
        // The result is ignored, so any callback marks the score as shared and saves that.
        GameScoreControler.ShareScore = 1;
        PlayerPrefsX.SetInt(GameScoreControler.ShareScoreName, GameScoreControler.ShareScore);
    }

    public void finishUpdate(string result)
    {
        // Maps 1 to 1 and any other number to -1.
        if (int.Parse(result) == 1)
        {
            UpdateScore.UpdateOK = 1;
        }
        else
        {
            UpdateScore.UpdateOK = -1;
        }
    }

 

    /// <summary>
    /// CurrentGUIName is not changed here, so the screen that was showing becomes PreGUIName.
    /// </summary>
    public void Game_Shop()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(13);
    }

    public void Game_ShopBack()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        // Returns to the screen that opened the shop. Map_select goes through BigMapBack, which
        // rebuilds index 2, and unknown names fall back to the main menu.
        switch (PreGUIName)
        {
            case "Main_menu":
                SetGUIEnable(0);
                break;
            case "Map_select":
                BigMapBack();
                break;
            case "BigMap1":
                SetGUIEnable(4);
                break;
            case "BigMap2":
                SetGUIEnable(5);
                break;
            case "BigMap3":
                SetGUIEnable(6);
                break;
            case "NetWorkPlay":
                SetGUIEnable(7);
                break;
            default:
                SetGUIEnable(0);
                break;
        }
    }

    public void Game_Score()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(19);
    }

    public void Game_ScoreBack()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(0);
    }

    private void GameAbout()
    {
        if (!GameManager.isGameDialog)
        {
            MiPayControler.MMAboutGame();
        }
    }

    private void GameExit()
    {
        if (!GameManager.isGameDialog)
        {
            Game_Exit();
        }
    }

    private void GameHelp()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(17);
    }

    private void GameHelpBack()
    {
        Back_MainMenu();
    }

    private void GameMore()
    {
        if (!GameManager.isGameDialog)
        {
            MiPayControler.MMMoreGame();
        }
    }

    public void Back_MainMenu()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(0);//<=MainMenu
    }

    /// <summary>
    /// Sets CurrentGUIName without building the map, so SetGUIEnable stores it as PreGUIName and
    /// Game_ShopBack reopens that force's map. An index outside 0–2 keeps the current name. There
    /// is no dialog-lock check here.
    /// </summary>
    public void Game_Shop(int mapindex)
    {
        if(mapindex == 0)
        {
            CurrentGUIName = "BigMap1";
        }
        if(mapindex == 1)
        {
            CurrentGUIName = "BigMap2";
        }
        if (mapindex == 2)
        {
            CurrentGUIName = "BigMap3";
        }
        SetGUIEnable(13);//<=Shop
    }

    /// <summary>
    /// Records the player's force before opening its map, because BigMapLevel and ShowStart read
    /// PlayerSelectForce; NewGame2 and NewGame3 use 1 and 2.
    /// </summary>
    public void NewGame1()
    {
        GameManager.PlayerSelectForce = 0;
        SetGUIEnable(4);
    }

    public void NewGame2()
    {
        GameManager.PlayerSelectForce = 1;
        SetGUIEnable(5);
    }

    public void NewGame3()
    {
        GameManager.PlayerSelectForce = 2;
        SetGUIEnable(6);
    }

    public void MapBack()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(0);//<=MainMenu
    }

    public void BigMapBack()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(2);
    }

    public void NetWorkPlay()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        if (PHPServerForPay.isLockGame)
        {
            ShowText("系统正在维护，请稍后再试!");
            return;
        }

        // The network mode is refused when GlobalGameDate.L is 0 and the selected player force
        // flag is set.
        if (GlobalGameDate.L == 0 && GameManager.PlayerSelectForce2)
        {
            NotBuy();
            return;
        }

        // Random.Range with int arguments excludes the upper bound, giving difficulty 0–2 and
        // level 31–36.
        GameManager.EnenmyAILevel = UnityEngine.Random.Range(0,3);
        GameSelectLevel = UnityEngine.Random.Range(31,37);
        ShowReady();
    }

    private void NotBuy()
    {
        GameObject go = SureDialog();
        DialogText dialog = go.GetComponent<DialogText>();
        dialog.textlabel.text = "重装の鎧を購入する必要があります！";
        dialog.DilaTextType = -1;
    }

    private void ShowText(string text)
    {
        GameObject go = SureDialog();
        DialogText dialog = go.GetComponent<DialogText>();
        dialog.textlabel.text = text;
        dialog.DilaTextType = -1;
    }

    public void StartGame1()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        if (PHPServerForPay.isLockGame)
        {
            ShowText("系统正在维护，请稍后再试!");
            return;
        }

        // Clicks do nothing until the main menu animation finishes. Difficulty 0 pairs with save
        // slot GameName1; StartGame2 and StartGame3 use 1/GameName2 and 2/GameName3.
        if (GameMainMeun.AnimationIsOver)
        {
            GameManager.EnenmyAILevel = 0;
            RecordGameDate.InitSaveGame(RecordGameDate.GameName1);
            SetGUIEnable(2);//<=Map_select
        }
    }

    public void StartGame2()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        if (PHPServerForPay.isLockGame)
        {
            ShowText("系统正在维护，请稍后再试!");
            return;
        }

        if (GameMainMeun.AnimationIsOver)
        {
            GameManager.EnenmyAILevel = 1;
            RecordGameDate.InitSaveGame(RecordGameDate.GameName2);
            SetGUIEnable(2);//<=Map_select
        }
    }

    public void StartGame3()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        // The unlock check runs before the maintenance check.
        if (!GameMainMeun.UnLockCrazy)
        {
            ShowText("“普通模式”通关后解锁!");
            return;
        }

        if (PHPServerForPay.isLockGame)
        {
            ShowText("系统正在维护，请稍后再试!");
            return;
        }

        if (GameMainMeun.AnimationIsOver)
        {
            GameManager.EnenmyAILevel = 2;
            RecordGameDate.InitSaveGame(RecordGameDate.GameName3);
            SetGUIEnable(2);//<=Map_select
        }
    }

    public void StartNetWork()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        // Only opens the network screen; the maintenance check happens later in NetWorkPlay.
        if (GameMainMeun.AnimationIsOver)
        {
            SetGUIEnable(7);
        }

    }


    public GameObject ShowDialog(int place)
    {
        GameManager.isGameDialog = true;
        // The static flag ensures a single backdrop even when several dialogs stack.
        if (!GameGUIControler.ShowBlack)
        {
            GameGUIControler.ShowBlack = true;
            showblack = CreateGUIPrefab(12);
        }
        GameObject go = null;
        // A place outside 0–3 returns null, so callers must check the result.
        switch (place)
        {
            case 0:
                go = CreateGUIPrefab(8);
                break;
            case 1:
                go = CreateGUIPrefab(9);
                break;
            case 2:
                go = CreateGUIPrefab(10);
                break;
            case 3:
                go = CreateGUIPrefab(11);
                break;
        }
        return go;
    }

    public void ShowReady()
    {
        if (showblack != null)
        {
            Destroy(showblack);
        }
        SetGUIEnable(18);

    }

    /// <summary>
    /// Callers fill in the text. The lock stays set until something clears
    /// GameManager.isGameDialog.
    /// </summary>
    public GameObject SureDialog()
    {
        GameManager.isGameDialog = true;
        return CreateGUIPrefab(1);
    }

    public GameObject SureDeleteDialog()
    {
        GameManager.isGameDialog = true;
        return CreateGUIPrefab(14);
    }

    public GameObject ShowTaskDialog()
    {
        GameManager.isGameDialog = true;
        return CreateGUIPrefab(3);
    }

    /// <summary>
    /// ShowDaily, ShowGift and ShowTinyGift open without checking the lock, unlike ShowCharge and
    /// ShowGameReward.
    /// </summary>
    public void ShowDaily()
    {
        GameManager.isGameDialog = true;
        CreateGUIPrefab(15);
    }

    public void ShowGift()
    {
        GameManager.isGameDialog = true;
        CreateGUIPrefab(21);
    }

    public void ShowTinyGift()
    {
        GameManager.isGameDialog = true;
        CreateGUIPrefab(24);
    }
    

    public void ShowCharge()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        GameManager.isGameDialog = true;
        CreateGUIPrefab(16);
    }

    public void ShowGameReward()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        GameManager.isGameDialog = true;
        CreateGUIPrefab(23);
    }

    public void Back_SaveSelect()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        SetGUIEnable(1);
    }

    public void MapAch()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        // The link must be established and no network error reported before the dialog opens.
        if (!InitNetWork.islinkok)
        {
            ShowText("网络连接中，请稍后再试!");
            return;
        }

        if (InitNetWork.NoNetWork)
        {
            ShowText("网络异常，请稍后再试!");
            return;
        }

        GameManager.isGameDialog = true;
        CreateGUIPrefab(22);
    }

    /// <summary>
    /// Turns a level button into GameSelectLevel and the force flags, then usually opens the ready
    /// screen. The button gives 1–10, and PlayerSelectForce × 10 is added. Example: force 1 and
    /// Button3 give 13, so index 12 sets PlayerSelectForce2 true and EnenmySelectForce 2. A name
    /// outside the list keeps the old GameSelectLevel before the offset is added.
    /// </summary>
    public void BigMapLevel(GameObject CObject)
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        if (CObject.name == "Button1")
        {
            GameSelectLevel = 1;
        }
        else if (CObject.name == "Button2")
        {
            GameSelectLevel = 2;
        }
        else if (CObject.name == "Button3")
        {
            GameSelectLevel = 3;
        }
        else if (CObject.name == "Button4")
        {
            GameSelectLevel = 4;
        }
        else if (CObject.name == "Button5")
        {
            GameSelectLevel = 5;
        }
        else if (CObject.name == "Button6")
        {
            GameSelectLevel = 6;
        }
        else if (CObject.name == "Button7")
        {
            GameSelectLevel = 7;
        }
        else if (CObject.name == "Button8")
        {
            GameSelectLevel = 8;
        }
        else if (CObject.name == "Button9")
        {
            GameSelectLevel = 9;
        }
        else if (CObject.name == "Button10")
        {
            GameSelectLevel = 10;
        }
        GameSelectLevel += (GameManager.PlayerSelectForce * 10);


        if (PlayerRaceSelect[GameSelectLevel - 1] == 1)
        {
            GameManager.PlayerSelectForce2 = true;
        }
        else
        {
            GameManager.PlayerSelectForce2 = false;
        }

        GameManager.EnenmySelectForce = RaceSelect[GameSelectLevel - 1];
               
               
        if (EnemyRaceSelect[GameSelectLevel - 1] == 1)
        {
            GameManager.EnenmySelectForce2 = true;
        }
        else
        {
            GameManager.EnenmySelectForce2 = false;
        }


        // The saved value overrides the 1 set in Start.
        if (PlayerPrefsX.HasKey(GlobalGameDate.G))
        {
            GlobalGameDate.N = PlayerPrefsX.GetInt(GlobalGameDate.G);
        }

        // Level 4 with N other than 1 only resets N and opens no screen. Listed levels, or a
        // nonzero slot 2, go straight to ready. Otherwise the start sound plays and the level is
        // stored in slot 2, so this happens only while that slot is 0.
        if (GlobalGameDate.N != 1 && GameSelectLevel == 4)
        {
            GlobalGameDate.N = 1;
        }
        else if (GameSelectLevel != 2 && GameSelectLevel != 3 && GameSelectLevel != 8 && GameSelectLevel != 10
        && GameSelectLevel != 15 && GameSelectLevel != 20 && GameSelectLevel != 26 && GameSelectLevel != 29
        && ScriptGlobleDate.Script_LocalSystemVariates[2] == 0)
        {
            m_GameAudioControler.PlayGameStart();
            ScriptGlobleDate.Script_LocalSystemVariates[2] = GameSelectLevel;
            ShowReady();

        }
        else
        {
            ShowReady();
        }
    }

    /// <summary>
    /// Each chest name is paired with one LevelUnLock cell to test and one to pass to OpenChest. A
    /// tested value of 1 or less only calls setPressState; a higher value opens the chest. Unknown
    /// names do nothing.
    /// </summary>
    public void GetReward(GameObject CObject)
    {
        if (GameManager.isGameDialog)
        {
            return;
        }

        GameGetReward chest = CObject.GetComponent<GameGetReward>();

        if (CObject.name == ("Baoxiang1"))
        {
            if (BigMapControler.LevelUnLock[0, 3] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 0, 4);
        }
        else if (CObject.name == ("Baoxiang2"))
        {
            if (BigMapControler.LevelUnLock[0, 8] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 0, 9);
        }
        else if (CObject.name == ("Baoxiang3"))
        {
            if (BigMapControler.LevelUnLock[1, 1] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 1, 2);
        }
        else if (CObject.name == ("Baoxiang4"))
        {
            if (BigMapControler.LevelUnLock[1, 5] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 1, 6);
        }
        else if (CObject.name == ("Baoxiang5"))
        {
            if (BigMapControler.LevelUnLock[1, 8] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 1, 9);
        }
        else if (CObject.name == ("Baoxiang6"))
        {
            if (BigMapControler.LevelUnLock[2, 0] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 2, 1);
        }
        else if (CObject.name == ("Baoxiang7"))
        {
            if (BigMapControler.LevelUnLock[2, 4] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 2, 5);
        }
        else if (CObject.name == ("Baoxiang8"))
        {
            if (BigMapControler.LevelUnLock[2, 7] <= 1)
            {
                chest.setPressState();
            }
            else OpenChest(chest, 2, 8);
        }
    }

    /// <summary>
    /// Writing 1 and saving straight away keeps the change across a restart.
    /// </summary>
    private void OpenChest(GameGetReward chest, int force, int level)
    {
        chest.setDieState();
        BigMapControler.LevelUnLock[force, level] = 1;
        RecordGameDate.SaveRecord(RecordGameDate.NewGameName);
    }

    private void LoadLevel()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        // Saves before the scene switch so progress is on disk when this scene unloads.
        GlobalGameDate.SaveGameDate(string.Empty);
        Application.LoadLevel("loading");
    }

    public GameObject SetGUIEnable(int id)
    {
        // The old screen is destroyed before the new one is created. PreGUIName is copied before
        // CurrentGUIName is overwritten; swapping these two lines would lose the previous screen.
        DestroyAllGUIs();
        GameObject CObject = Instantiate(GUIObjects[id]) as GameObject;

        PreGUIName = CurrentGUIName;
        // The instance takes the prefab's name instead of Unity's "(Clone)" suffix, so name
        // comparisons keep matching.
        CObject.name = CurrentGUIName = GUIObjects[id].name;
        // Setting parent keeps the world transform, so the local position and scale are reset
        // afterwards to sit at the UI root.
        CObject.transform.parent = GUIParent;
        CObject.transform.localPosition = Vector3.zero;
        CObject.transform.localScale = Vector3.one;

        m_InstanceGUIList.Add(CObject);
        return CObject;
    }

    public void DestroyAllGUIs()
    {
        foreach (GameObject gui in m_InstanceGUIList)
        {
            Destroy(gui);
        }
        // Destroy takes effect at the end of the frame; the list is replaced so it no longer
        // refers to the destroyed objects.
        m_InstanceGUIList = new List<GameObject>();
    }

    /// <summary>
    /// The instance is not tracked and CurrentGUIName is unchanged, so the caller owns it.
    /// </summary>
    public GameObject CreateGUIPrefab(int id)
    {
        GameObject CObject = Instantiate(GUIObjects[id]) as GameObject;
        CObject.name = GUIObjects[id].name;
        CObject.transform.parent = GUIParent;
        CObject.transform.localPosition = Vector3.zero;
        CObject.transform.localScale = Vector3.one;

        return CObject;
    }

    public void ShowGameRunUI(int id)
    {
        // Each call overwrites the reference with a new instance.
        GameRunUI = Instantiate(GUIObjects[id]) as GameObject;
        GameRunUI.name = GUIObjects[id].name;
        GameRunUI.transform.parent = GUIParent;
        GameRunUI.transform.localPosition = Vector3.zero;
        GameRunUI.transform.localScale = Vector3.one;
    }
}
