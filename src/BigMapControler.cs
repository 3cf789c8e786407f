using UnityEngine;

/// <summary>
/// Campaign progress, and the level map of one chapter (BigMap1..3, chapter = PlayerSelectForce).
/// BigLevelUnLock: 0 locked, 1 unlock pending, 2 open. CurLockLevel: 0 none, -n level n just
/// cleared, n highest cleared, -10 / 10 chapter finished, 11 chapter-unlock animation shown.
/// LevelUnLock: 0 locked, 1 open, 2 cleared.
/// </summary>
public class BigMapControler : MonoBehaviour
{
    public static int[] BigLevelUnLock = new int[3];
    public static int[] CurLockLevel = new int[3];
    public static int[,] LevelUnLock = new int[3, 10];

    /// <summary>The levels a chest (Baoxiang1..8) keeps locked until it is opened.</summary>
    private static int[,] ChestLevel = new int[,] { { 0, 4 }, { 0, 9 }, { 1, 2 }, { 1, 6 }, { 1, 9 }, { 2, 1 }, { 2, 5 }, { 2, 8 } };

    private string[] LevelSprite = new string[] { "LevelLock", "LevelOpen", "LevelPass" };

    void Start()
    {
        int force = GameManager.PlayerSelectForce;
        // A win is applied here: the level is marked cleared and the next one opened.
        if (CurLockLevel[force] < 0)
        {
            int clearedLevel = -CurLockLevel[force];
            LevelUnLock[force, clearedLevel - 1] = 2;
            if (clearedLevel < 10 && LevelUnLock[force, clearedLevel] == 0 && !IsChestLevel(force, clearedLevel))
            {
                LevelUnLock[force, clearedLevel] = 1;
            }
            CurLockLevel[force] = clearedLevel;
            RecordGameDate.SaveRecord(RecordGameDate.NewGameName);
        }
    }

    /// <summary>Each level button shows its state; a locked one sends nothing (a chest may open it).</summary>
    void Update()
    {
        int force = GameManager.PlayerSelectForce;
        UIButtonMessage[] buttons = gameObject.GetComponentsInChildren<UIButtonMessage>();
        for (int i = 0; i < buttons.Length; i++)
        {
            if (!buttons[i].name.StartsWith("Button"))
            {
                continue;
            }
            int level = int.Parse(buttons[i].name.Substring(6)) - 1;
            buttons[i].GetComponent<UISprite>().spriteName = LevelSprite[LevelUnLock[force, level]];
            buttons[i].SetCanOnClick(LevelUnLock[force, level] != 0);
        }
    }

    private bool IsChestLevel(int force, int level)
    {
        for (int i = 0; i < ChestLevel.GetLength(0); i++)
        {
            if (ChestLevel[i, 0] == force && ChestLevel[i, 1] == level)
            {
                return true;
            }
        }
        return false;
    }
}
