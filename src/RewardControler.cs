/*
 * Keeps two counters under fixed PlayerPrefsX keys that do not depend on the save slot. When its
 * object starts, it pays out one reward of 10 crystals plus two items, shows the items as sprites
 * and saves everything at once. OnClickOK then closes the reward and resumes play.
 */
using UnityEngine;

public class RewardControler : MonoBehaviour {
	/// <summary>
	/// Rises by 3 for each reward paid in Start; reads back as 0 when no key is stored.
	/// </summary>
	public static int RewardIndex = 0;
	public static string SaveRewardName = "Reward";
	
	/// <summary>
	/// Defaults to 2, both initially and when ReadGift finds no key.
	/// </summary>
	public static int GiftIndex = 2;
	public static string SaveGiftName = "Gift";
	
	public UISprite sprite1;
	public UISprite sprite2;

	public static void ReadReward ()
	{
		if (PlayerPrefsX.HasKey(SaveRewardName))
		{
			RewardIndex = PlayerPrefsX.GetInt(SaveRewardName);
		}
		else
		{
			RewardIndex = 0;
		}
	}
	
	public static void ReadGift ()
	{
		if (PlayerPrefsX.HasKey(SaveGiftName))
		{
			GiftIndex = PlayerPrefsX.GetInt(SaveGiftName);
		}
		else
		{
			GiftIndex = 2;
		}
	}
	
	public static void SaveReward ()
	{
		PlayerPrefsX.SetInt(SaveRewardName,RewardIndex);
	}
	
	public static void SaveGift ()
	{
		PlayerPrefsX.SetInt(SaveGiftName,GiftIndex);
	}
	
	// Use this for initialization
	void Start () 
	{
		// Each reward grants 10 crystals and one each of two different random items (indices 1 to 4).
		GlobalGameDate.DiamondCount += 10;

		// Index 1 gives GoldCount, 2 gives StoneCount, 3 gives FireDiskCount and 4 gives
		// IceDiskCount; sprite names "Reward1" to "Reward4" use the same numbers.
		int[] itemIndex = CTools.GetRandomN(1,5,2);
		sprite1.spriteName = "Reward" + itemIndex[0];
		sprite2.spriteName = "Reward" + itemIndex[1];

		if (itemIndex[0] == 1 || itemIndex[1] == 1)
		{
			GlobalGameDate.GoldCount += 1;
		}

		if (itemIndex[0] == 2 || itemIndex[1] == 2)
		{
			GlobalGameDate.StoneCount += 1;
		}

		if (itemIndex[0] == 3 || itemIndex[1] == 3)
		{
			GlobalGameDate.FireDiskCount += 1;
		}

		if (itemIndex[0] == 4 || itemIndex[1] == 4)
		{
			GlobalGameDate.IceDiskCount += 1;
		}

		// Game data is saved before the counter, so both are on disk once Start finishes.
		RewardIndex += 3;
		GlobalGameDate.SaveGameDate("");
		SaveReward ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clears the dialog and pause flags before the object is destroyed, which hands control back
	/// to the game.
	/// </summary>
	void OnClickOK ()
	{
		GameManager.isGameDialog = false;
		GameManager.isGamePause = false;
		Destroy (gameObject);
	}
}
