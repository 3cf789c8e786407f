/*
 * Holds two 128-slot integer tables of script variables, plus the indices of the named global
 * flags. The global table is read, saved and deleted per save slot under the key slot name +
 * "GlobalSystemVariates"; the local table is only cleared by this class. RecordGameDate calls the
 * global routines when a slot is loaded, saved or deleted.
 */
using UnityEngine;

public static class ScriptGlobleDate {

	public static bool ScriptIsRunning = false;

	//这里记录的变量现在是
	//编号0 表示启动全局控制
	//编号1 表示是否通过过此关卡的标示
	//编号2 为出现怪物删除提示框的标示
	//编号3 为闪烁出现手提示框的标示
	//编号4 为删除全局状态条的标示
	//编号5 为聚光灯显示文字的设置

	public const int SystemVariates_Control = 0;
	public const int SystemVariates_Pass = 1;
	public const int SystemVariates_UIDialog = 2;
	public const int SystemVariates_FlashDialog = 3;
	public const int SystemVariates_KillDialog = 4;
	public const int SystemVariates_ShowText = 5;

	/// <summary>
	/// Reading saved data replaces this reference, so its length becomes the saved length rather
	/// than 128.
	/// </summary>
	public static int[] Script_GlobalSystemVariates = new int[128];
	public static int[] Script_LocalSystemVariates = new int[128];

	public static int GLOBLE_VARIATE = 0;	
	public static int LOCAL_VARIATE = 1;

	private static string GlobalSystemVariatesName = "GlobalSystemVariates";

	public static void InitGlobalSystemVariates ()
	{
		for (int i = 0; i < Script_GlobalSystemVariates.Length; i ++)
		{
			Script_GlobalSystemVariates[i] = 0;
		}
	}
	
	public static void InitLocalSystemVariates()
	{
		for (int i = 0; i < Script_LocalSystemVariates.Length; i ++)
		{
			Script_LocalSystemVariates[i] = 0;
		}
	}

	public static void ReadGlobalSystemVariates (string CurSaveName)
	{
		if (PlayerPrefsX.HasKey(CurSaveName + GlobalSystemVariatesName))
		{
			Script_GlobalSystemVariates = PlayerPrefsX.GetIntArray(CurSaveName + GlobalSystemVariatesName);
		}
		else
		{
			// With no saved data, the array in memory is zeroed in place.
			InitGlobalSystemVariates();
		}
	}

	public static void SaveGlobalSystemVariates (string CurSaveName)
	{
		//保存游戏
		PlayerPrefsX.SetIntArray(CurSaveName + GlobalSystemVariatesName,Script_GlobalSystemVariates);
	}

	/// <summary>
	/// Zeroes the table in memory as well, so a later save of this slot writes zeros.
	/// </summary>
	public static void DeleteGlobalSystemVariates (string CurSaveName)
	{
		PlayerPrefsX.DeleteKey(CurSaveName + GlobalSystemVariatesName);
		
		InitGlobalSystemVariates();
	}
}
