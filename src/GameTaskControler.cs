/*
 * Runs two daily tasks drawn from eleven task ids, with progress kept in static fields and in
 * PlayerPrefsX. Start calls ReadTask and compares the saved day with InitNetWork.curTime[2]. On a
 * match it rebuilds the panel from the saved state; otherwise it draws two new ids and resets
 * progress. The player views one task at a time through GetTask1 or GetTask2, and OnGetDolds uses
 * the shown tab to accept, abandon or claim it. Claiming pays out through GetTaskReward and saves,
 * while OnClosedDaily saves and closes the panel.
 */
using UnityEngine;

public class GameTaskControler : MonoBehaviour {
    public UISprite ButtonGet;
    /// <summary>
    /// Per-slot sprites indexed 0 and 1. TaskUISprite[i].enabled marks which task tab is shown, and
    /// OnGetDolds reads it to decide which slot a tap acts on.
    /// </summary>
    public UISprite[] ShowBg ;
    public UISprite[] TaskOKUISprite ;
    public UISprite[] TaskUISprite ;
    public UILabel[] TaskCountUILabel ;
    private GUIControler gui;

    /// <summary>
    /// The two task ids of the day, each 0 to 10. They index ShowTaskCount and select the reward
    /// case.
    /// </summary>
    public static int[] CurTask = new int[2];
    /// <summary>
    /// Per-slot state as read here: 0 means accepted, 1 means ready (a tap pays out), 2 means
    /// claimed.
    /// </summary>
    public static int[] CurTaskState = new int[2];
    /// <summary>
    /// -1 when no task is accepted; otherwise the 1-based slot of the accepted one, which
    /// GetTaskReward lowers by 1 to index CurTask. Only one slot is accepted at a time.
    /// </summary>
    public static int CurTaskID = -1;
    /// <summary>
    /// Progress of the accepted task, shown as CurTaskCount + "/" + target in that slot's label.
    /// </summary>
    public static int CurTaskCount = 0;
    /// <summary>
    /// The curTime[2] value written by the last SaveTask. It stays 0 until ReadTask finds the key.
    /// </summary>
    static int GameDay = 0;

    private static string DayName = "DayName";
    private static string TaskName = "TaskName";
    private static string TaskState = "TaskState";
    private static string TaskID = "TaskID";
    public static string TaskCount = "TaskCount";
    /// <summary>
    /// Target count per task id: a slot holding id 2 reads "0/150" before any progress.
    /// </summary>
    public static int[] ShowTaskCount = new int[] { 1, 1,150,3,10,30,2,15,8,1,10};

    /// <summary>
    /// Named aliases for task ids 0 to 10, matching the ShowTaskCount indexes and the reward cases.
    /// </summary>
    public static int TaskID1 = 0;
    public static int TaskID2 = 1;
    public static int TaskID3 = 2;
    public static int TaskID4 = 3;
    public static int TaskID5 = 4;
    public static int TaskID6 = 5;
    public static int TaskID7 = 6;
    public static int TaskID8 = 7;
    public static int TaskID9 = 8;
    public static int TaskID10 = 9;
    public static int TaskID11 = 10;

	void Start () {

        gui = GameObject.Find("GameUI").GetComponent<GUIControler>();
        ReadTask();
        // Same stored day, so the saved state is restored. Background sprite names add 1 to the
        // id, so id 0 uses "taskbg1".
        if (GameDay == InitNetWork.curTime[2])
        {
            ShowBg[0].spriteName = "taskbg" + (CurTask[0] + 1);
            ShowBg[1].spriteName = "taskbg" + (CurTask[1] + 1);
            // Restoring also shows the tab of the accepted slot and picks the button sprite from
            // its state, matching what GetTask1 or GetTask2 would display.
            if (CurTaskID == -1)
            {
                TaskUISprite[0].enabled = true;
                TaskUISprite[1].enabled = false;
                TaskOKUISprite[0].enabled = false;
                TaskOKUISprite[1].enabled = false;
                TaskCountUILabel[0].text = "0/" + ShowTaskCount[CurTask[0]];
                TaskCountUILabel[1].text = "0/" + ShowTaskCount[CurTask[1]];
                ButtonGet.spriteName = "taskbutton1";
            }
            else if (CurTaskID == 1)
            {
                TaskUISprite[0].enabled = true;
                TaskUISprite[1].enabled = false;
                TaskOKUISprite[0].enabled = true;
                TaskOKUISprite[1].enabled = false;
                TaskOKUISprite[0].spriteName = "taskok1";
                TaskCountUILabel[0].text = CurTaskCount + "/" + ShowTaskCount[CurTask[0]];
                TaskCountUILabel[1].text = "0/" + ShowTaskCount[CurTask[1]];
                if (CurTaskState[0] == 0)
                {
                    ButtonGet.spriteName = "taskbutton6";
                }
                else if (CurTaskState[0] == 1)
                {
                    ButtonGet.spriteName = "taskbutton3";
                }
                else if (CurTaskState[0] == 2)
                {
                    ButtonGet.spriteName = "taskbutton4";
                    TaskOKUISprite[0].spriteName = "taskok";
                }
            }
            else if (CurTaskID == 2)
            {
                TaskUISprite[0].enabled = false;
                TaskUISprite[1].enabled = true;
                TaskOKUISprite[0].enabled = false;
                TaskOKUISprite[1].enabled = true;
                TaskOKUISprite[1].spriteName = "taskok1";
                TaskCountUILabel[0].text = "0/" + ShowTaskCount[CurTask[0]];
                TaskCountUILabel[1].text = CurTaskCount + "/" + ShowTaskCount[CurTask[1]];
                if (CurTaskState[1] == 0)
                {
                    ButtonGet.spriteName = "taskbutton6";
                }
                else if (CurTaskState[1] == 1)
                {
                    ButtonGet.spriteName = "taskbutton3";
                }
                else if (CurTaskState[1] == 2)
                {
                    ButtonGet.spriteName = "taskbutton4";
                    TaskOKUISprite[1].spriteName = "taskok";
                }
            }

        }
        else {

            // On a new day, the two ids come from CTools.GetRandomN(0, 11, 2) and must fall in 0
            // to 10 to index ShowTaskCount. The new set is written only when SaveTask runs, on
            // closing the panel or claiming a reward.
            int[] indexArray = CTools.GetRandomN(0,11,2);
            for (int i = 0; i < CurTask.Length; i++)
            {
                CurTask[i] = indexArray[i];
            }
            // Drops the previous acceptance and progress, so the fresh tasks start unaccepted at
            // zero.
            Init();
            TaskUISprite[0].enabled = true;
            TaskUISprite[1].enabled = false;
            for (int i = 0; i < TaskUISprite.Length; i++)
            {
                TaskOKUISprite[i].enabled = false;
            }
            ShowBg[0].spriteName = "taskbg" + (CurTask[0] + 1);
            ShowBg[1].spriteName = "taskbg" + (CurTask[1] + 1);
            TaskCountUILabel[0].text = "0/" + ShowTaskCount[CurTask[0]];
            TaskCountUILabel[1].text = "0/" + ShowTaskCount[CurTask[1]];
            ButtonGet.spriteName = "taskbutton1";
        }
	}

    void Init()
    {
        CurTaskCount = 0;
        CurTaskID = -1;
        CurTaskState[0] = 0;
        CurTaskState[1] = 0;
    }

    /// <summary>
    /// Loads each value only if its key exists, so a missing key keeps the static default or
    /// whatever was loaded earlier. Stored arrays replace the static ones and bring their stored
    /// length.
    /// </summary>
    public static void ReadTask()
    {
        if (PlayerPrefsX.HasKey(DayName)){
            GameDay=PlayerPrefsX.GetInt(DayName);
        }
        
        if (PlayerPrefsX.HasKey(TaskName))
        {
            CurTask = PlayerPrefsX.GetIntArray(TaskName);
        }

        if (PlayerPrefsX.HasKey(TaskState))
        {
            CurTaskState = PlayerPrefsX.GetIntArray(TaskState);
        }

        if (PlayerPrefsX.HasKey(TaskID))
        {
            CurTaskID = PlayerPrefsX.GetInt(TaskID);
        }

        if (PlayerPrefsX.HasKey(TaskCount))
        {
            CurTaskCount = PlayerPrefsX.GetInt(TaskCount);
        }
    }

    /// <summary>
    /// Persists only progress and slot states; the day, ids and accepted slot keep their last saved
    /// values.
    /// </summary>
    public static void SaveTaskCount()
    {
      
        PlayerPrefsX.SetInt(TaskCount, CurTaskCount);
        PlayerPrefsX.SetIntArray(TaskState, CurTaskState);

    }

    /// <summary>
    /// Stamps the current curTime[2] as the saved day, so a later Start with the same value
    /// restores instead of redrawing.
    /// </summary>
    public static void SaveTask()
    {
        PlayerPrefsX.SetInt(DayName, InitNetWork.curTime[2]);
        PlayerPrefsX.SetIntArray(TaskName,CurTask);
        PlayerPrefsX.SetIntArray(TaskState,CurTaskState);
        PlayerPrefsX.SetInt(TaskID,CurTaskID);
        PlayerPrefsX.SetInt(TaskCount, CurTaskCount);
    }
    
    /// <summary>
    /// Clears the dialog and pause flags before destroying the panel. Once isGameDialog is cleared,
    /// handlers elsewhere that check it accept taps again.
    /// </summary>
    void OnClosedDaily()
    {
        GameManager.isGameDialog = false;
        GameManager.isGamePause = false; 
        SaveTask();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Reached only with CurTaskID 1 or 2, from the claim branches of OnGetDolds. For example,
    /// CurTaskID 2 with CurTask[1] = 8 adds 5000 diamonds, 3 fire, 3 fire disks, 3 ice disks and 1
    /// stone, then SaveGameDate writes the totals out.
    /// </summary>
    void GetTaskReward()
    {
        switch (CurTask[CurTaskID - 1])
        {
            case 0: GlobalGameDate.DiamondCount += 5000; break;
            case 1: GlobalGameDate.DiamondCount += 5000; break;
            case 2: GlobalGameDate.DiamondCount += 1000; GlobalGameDate.FireDiskCount += 2; break;
            case 3: GlobalGameDate.DiamondCount += 2000; GlobalGameDate.IceDiskCount += 5; break;
            case 4: GlobalGameDate.DiamondCount += 2500; break;
            case 5: GlobalGameDate.DiamondCount += 1500; GlobalGameDate.GoldCount +=1; break;
            case 6: GlobalGameDate.DiamondCount += 1000; GlobalGameDate.CrystalCount+=100; break;
            case 7: GlobalGameDate.DiamondCount += 3000; GlobalGameDate.StoneCount+=3; break;
            case 8: GlobalGameDate.DiamondCount += 5000; GlobalGameDate.FireCount += 3; GlobalGameDate.FireDiskCount += 3; GlobalGameDate.IceDiskCount += 3; GlobalGameDate.StoneCount += 1; break;
            case 9: GlobalGameDate.DiamondCount += 1000; GlobalGameDate.CrystalCount += 50; break;
            case 10: GlobalGameDate.DiamondCount += 5000; break;
        }
        GlobalGameDate.SaveGameDate("");
    }


    /// <summary>
    /// Single handler for the action button, driven by CurTaskID and the shown tab. With nothing
    /// accepted, it accepts the shown slot: tab 0 gives id 1 and tab 1 gives id 2. On the accepted
    /// slot's tab, state 0 abandons the task and resets all progress. State 1 sets state 2, pays
    /// out and saves. State 2, or a tap while the other slot's tab is shown, does nothing.
    /// </summary>
    void OnGetDolds()
    {
       if(CurTaskID == -1 ){
            if(TaskUISprite[0].enabled)
            {
                CurTaskID = 1;
                TaskOKUISprite[0].enabled = true;
                TaskOKUISprite[1].enabled = false;
                TaskOKUISprite[0].spriteName = "taskok1";
                ButtonGet.spriteName = "taskbutton6";
            }else{
                CurTaskID = 2;
                TaskOKUISprite[0].enabled = false;
                TaskOKUISprite[1].enabled = true;
                TaskOKUISprite[1].spriteName = "taskok1";
                ButtonGet.spriteName = "taskbutton6";
            }
       }else if (CurTaskID == 1){
            if (CurTaskState[0] == 0 && TaskUISprite[0].enabled)
            {
                CurTaskID = -1;
                CurTaskState[0] = 0;
                CurTaskState[1] = 0;
                CurTaskCount = 0;
                TaskOKUISprite[0].enabled =false;
                ButtonGet.spriteName = "taskbutton1";

               
            } else if(CurTaskState[0] == 1 && TaskUISprite[0].enabled)
            {
                CurTaskState[0] = 2;
                ButtonGet.spriteName = "taskbutton4";
                 TaskOKUISprite[0].spriteName ="taskok";
                 GetTaskReward();
                 SaveTask();
            }
       }
       else if (CurTaskID == 2)
       {
           if (CurTaskState[1] == 0 && TaskUISprite[1].enabled)
           {
               CurTaskID = -1;
               CurTaskState[0] = 0;
               CurTaskState[1] = 0;
               CurTaskCount =0;
               TaskOKUISprite[1].enabled = false;
               ButtonGet.spriteName = "taskbutton1";


           }
           else if (CurTaskState[1] ==1 && TaskUISprite[1].enabled) 
           {
               CurTaskState[1] = 2;
               ButtonGet.spriteName = "taskbutton4";
               TaskOKUISprite[1].spriteName = "taskok";
               GetTaskReward();
               SaveTask();
           }
       }

    }

    /// <summary>
    /// Shows slot 0 and sets the button to match. "taskbutton5" is used when slot 1 is the accepted
    /// one.
    /// </summary>
    void GetTask1()
    {
        TaskUISprite[0].enabled = true;
        TaskUISprite[1].enabled = false;
        if (CurTaskID == -1)
        {
            ButtonGet.spriteName = "taskbutton1";
        }else if (CurTaskID == 1)
        {
            if (CurTaskState[0] == 0)
            {
                ButtonGet.spriteName = "taskbutton6";
            }
            else if (CurTaskState[0] == 1)
            {
                ButtonGet.spriteName = "taskbutton3";
            }
            else if (CurTaskState[0] == 2)
            {
                ButtonGet.spriteName = "taskbutton4";
            }
        }else if (CurTaskID == 2)
        {
            ButtonGet.spriteName = "taskbutton5";
        }
    }

    /// <summary>
    /// Mirror of GetTask1 for slot 1; here "taskbutton5" means slot 0 is accepted.
    /// </summary>
    void GetTask2()
    {
        TaskUISprite[0].enabled = false;
        TaskUISprite[1].enabled = true;
        if (CurTaskID == -1)
        {
            ButtonGet.spriteName = "taskbutton1";
        }
        else if (CurTaskID == 2)
        {
            if (CurTaskState[1] == 0)
            {
                ButtonGet.spriteName = "taskbutton6";
            }
            else if (CurTaskState[1] == 1)
            {
                ButtonGet.spriteName = "taskbutton3";
            }
            else if (CurTaskState[1] == 2)
            {
                ButtonGet.spriteName = "taskbutton4";
            }
        }
        else if (CurTaskID == 1)
        {
            ButtonGet.spriteName = "taskbutton5";
        }
    }

}
