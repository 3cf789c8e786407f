/*
 * Loads, saves and erases one save slot in PlayerPrefsX, where the slot is a name such as
 * GameName1. Each operation goes in turn to the script flags in ScriptGlobleDate, the general data
 * in GlobalGameDate (load and save only) and the stage unlock tables in BigMapControler's statics.
 * Keys are built by appending a fixed suffix to the slot name; for example, "Game1" + BigLevel
 * gives "Game1BigLevel".
 */
using UnityEngine;

public class RecordGameDate {
	public static string GameName1 = "Game1";
	public static string GameName2 = "Game2";
	public static string GameName3 = "Game3";

	//今新规游戏的存档名字
	public static string NewGameName;

	public static string BigLevel = "BigLevel";
	public static string CurLevel = "CurLevel";
	public static string Level = "Level";

	//初始化进度
	public static void InitSaveGame(string GameName)
	{
		// Records which slot was loaded most recently.
		NewGameName = GameName;
		//重置全局状态条的设置
		ScriptGlobleDate.ReadGlobalSystemVariates (GameName);
		GlobalGameDate.ReadGameDate (GameName);
		
		//重置关卡记录，解锁情况
		InitLevel (GameName);
	}

	//保存进度
	public static void SaveRecord(string GameName)
	{
		// The slot name stored under its own key marks the slot as existing; DeleteRecord removes
		// that marker.
		PlayerPrefsX.SetString(GameName, GameName);
		
		//存档全局状态条的设置
		ScriptGlobleDate.SaveGlobalSystemVariates (GameName);
		
		GlobalGameDate.SaveGameDate (GameName);
		
		SaveLevel (GameName);
	}
	
	public static void DeleteRecord(string GameName) 
	{ 
		PlayerPrefsX.DeleteKey(GameName); 
		
		ScriptGlobleDate.DeleteGlobalSystemVariates (GameName);
		
		DeleteLevel (GameName);
	}

	/// <summary>
	/// Saved arrays replace the static arrays outright, so their length is whatever was saved.
	/// Without saved data the defaults are BigLevelUnLock [2, 0, 0], CurLockLevel all zero, and
	/// LevelUnLock all zero except [0,0] = 1.
	/// </summary>
	public static void InitLevel (string GameName)
	{
		//大关卡
		if (PlayerPrefsX.HasKey(GameName + BigLevel))
		{
			BigMapControler.BigLevelUnLock = PlayerPrefsX.GetIntArray(GameName + BigLevel);
		}
		else
		{
			BigMapControler.BigLevelUnLock[0] = 2;
			BigMapControler.BigLevelUnLock[1] = 0;
			BigMapControler.BigLevelUnLock[2] = 0;
		}
		
		//当前的大关卡
		if (PlayerPrefsX.HasKey(GameName + CurLevel))
		{
			BigMapControler.CurLockLevel = PlayerPrefsX.GetIntArray(GameName + CurLevel);
		}
		else
		{
			BigMapControler.CurLockLevel[0] = 0;
			BigMapControler.CurLockLevel[1] = 0;
			BigMapControler.CurLockLevel[2] = 0;
		}
		
		//每个大关卡关卡的记录
		if (PlayerPrefsX.HasKey(GameName + Level))
		{
			// The GameName + Level key only marks that per-stage entries exist. Each cell's key
			// appends both indices as text; for example, slot "Game1" with i = 0 and j = 3 gives
			// "Game1Level03".
			for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(0); i ++)
			{
				for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(1); j ++)
				{
					BigMapControler.LevelUnLock[i,j] = PlayerPrefsX.GetInt(GameName + Level + i +j);
				}
			}
		}
		else
		{
			for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(0); i ++)
			{
				for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(1); j ++)
				{
					BigMapControler.LevelUnLock[i,j] = 0;
				}
			}
			
			BigMapControler.LevelUnLock[0,0] = 1;
		}
	}

	/// <summary>
	/// Writes exactly the keys InitLevel reads, including the marker that InitLevel checks before
	/// reading cells.
	/// </summary>
	static void SaveLevel (string GameName)
	{

		//大关卡
		PlayerPrefsX.SetIntArray(GameName + BigLevel,BigMapControler.BigLevelUnLock);		
		//当前的大关卡
		PlayerPrefsX.SetIntArray(GameName + CurLevel,BigMapControler.CurLockLevel);
		
		//每个大关卡关卡的记录
		PlayerPrefsX.SetString(GameName + Level,GameName + Level);
		
		for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(0); i ++)
		{
			for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(1); j ++)
			{
				PlayerPrefsX.SetInt(GameName + Level + i +j,BigMapControler.LevelUnLock[i,j]);
			}
		}
	}

	/// <summary>
	/// Resets the statics to the same defaults InitLevel uses for a fresh slot, then removes the
	/// keys. Per-cell keys are removed only when the marker key exists.
	/// </summary>
	static void DeleteLevel (string GameName)
	{
		for (int i = 0; i < BigMapControler.BigLevelUnLock.Length; i ++)
		{
			BigMapControler.BigLevelUnLock[i] = 0;
		}

		BigMapControler.BigLevelUnLock[0] = 2;

		if (PlayerPrefsX.HasKey(GameName + BigLevel))
		{
			PlayerPrefsX.DeleteKey(GameName + BigLevel);
		}

		//当前的大关卡
		for (int i = 0; i < BigMapControler.CurLockLevel.Length; i ++)
		{
			BigMapControler.CurLockLevel[i] = 0;
		}
		
		if (PlayerPrefsX.HasKey(GameName + CurLevel))
		{
			PlayerPrefsX.DeleteKey(GameName + CurLevel);
		}		
		
		//每个大关卡关卡的记录
		for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(0); i ++)
		{
			for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(1); j ++)
			{
				BigMapControler.LevelUnLock[i,j] = 0;
			}
		}
		BigMapControler.LevelUnLock[0,0] = 1;
		
		if (PlayerPrefsX.HasKey(GameName + Level))
		{
			for (int i = 0; i < BigMapControler.LevelUnLock.GetLength(0); i ++)
			{
				for (int j = 0; j < BigMapControler.LevelUnLock.GetLength(1); j ++)
				{
					PlayerPrefsX.DeleteKey(GameName + Level + i +j);
				}
			}
			PlayerPrefsX.DeleteKey(GameName + Level);
			
		}
	}
}
