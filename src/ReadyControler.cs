/*
 * Runs the pre-battle preparation screen, where crystals buy three stat boosts for the selected
 * stage and difficulty, and also buy consumable items. Start reads the boost levels already bought
 * from the static Purchased tables, draws them, and reloads item counts from PlayerPrefsX. Update
 * refreshes the counters every frame. Each Buy method checks the request and opens a dialog
 * through SureBuy, which stores on the dialog the name of the matching ...OK method on this
 * object. That method applies the purchase, deducts crystals and reports it through
 * MiPayControler.UMBuy.
 */
using UnityEngine;

public class ReadyControler : MonoBehaviour {
	/// <summary>
	/// Shows GetTotalDiamondCount, which is also the figure every purchase check compares against.
	/// </summary>
	public UILabel ShowGolds;
	/// <summary>
	/// Slot order is Stone, Fire, IceDisk, FireDisk, Gold, matching the item purchases BuyGood1 to
	/// BuyGood5.
	/// </summary>
	public UILabel[] BuyGood;

	/// <summary>
	/// Each row needs at least five sprites, because boost levels reach 5 and ReastSprite indexes
	/// up to level - 1.
	/// </summary>
	public UISprite[] Buy1Sprite;
	public UISprite[] Buy2Sprite;
	public UISprite[] Buy3Sprite;
	
	/// <summary>
	/// Index 0 is attack, 1 is defense and 2 is enemy attack; each boost level is worth 5%.
	/// </summary>
	public UILabel[] ShowTextLabel;

	//ここで記録されたのは、プレーヤーがそのレベルで購入した天賦能力の値である
	public static int[] PurchasedAttackLevelEasy = new int[31];
	/// <summary>
	/// Every table has 31 slots, one per stage index 0 to 30, with a separate table per difficulty
	/// (EnenmyAILevel 0, 1, 2); this is why every access below is guarded by GameSelectLevel &lt;
	/// 31.
	/// </summary>
	public static int[] PurchasedAttackLevelNormal = new int[31]; 
	public static int[] PurchasedAttackLevelHard = new int[31]; 
	
	public static int[] PurchasedDefLevelEasy = new int[31]; 
	public static int[] PurchasedDefLevelNormal = new int[31];
	public static int[] PurchasedDefLevelHard = new int[31]; 
	
	public static int[] PurchasedEnemyAttackLevelEasy = new int[31]; 
	public static int[] PurchasedEnemyAttackLevelNormal = new int[31]; 
	public static int[] PurchasedEnemyAttackLevelHard = new int[31];

	/// <summary>
	/// These are the boost levels for the stage and difficulty currently selected, 0 to 5. Buy1 to
	/// Buy3 stop at 5, so a label reads at most 25%.
	/// </summary>
	public static int CurAttackLevel = 0;
	public static int CurDefLevel = 0;
	public static int CurEnemyAttackLevel = 0;

	/// <summary>
	/// Whenever this is true, the next Update raises all three boosts to 5 and clears it. That path
	/// neither charges crystals nor writes the Purchased tables.
	/// </summary>
	public static bool BuyOK = false;

	private GUIControler gui;

	private MiPayControler Mipay;

	void Start () {
		gui = GameObject.Find("GameUI").GetComponent<GUIControler>();
		Mipay = GameObject.Find("AdsManager").GetComponent<MiPayControler>();

		// Stages 31 and above have no slot, so they start with no boosts and their purchases are
		// not recorded. If EnenmyAILevel is outside 0 to 2, the Cur values keep whatever they held
		// before.
		if (GUIControler.GameSelectLevel < 31)
		{
			if (GameManager.EnenmyAILevel == 0)
			{
				CurAttackLevel = PurchasedAttackLevelEasy[GUIControler.GameSelectLevel];
				CurDefLevel = PurchasedDefLevelEasy [GUIControler.GameSelectLevel];
				CurEnemyAttackLevel = PurchasedEnemyAttackLevelEasy [GUIControler.GameSelectLevel];
			}
			else if (GameManager.EnenmyAILevel == 1)
			{
				CurAttackLevel = PurchasedAttackLevelNormal [GUIControler.GameSelectLevel];
				CurDefLevel = PurchasedDefLevelNormal [GUIControler.GameSelectLevel];
				CurEnemyAttackLevel = PurchasedEnemyAttackLevelNormal [GUIControler.GameSelectLevel];
			}
			else if (GameManager.EnenmyAILevel == 2)
			{
				CurAttackLevel = PurchasedAttackLevelHard [GUIControler.GameSelectLevel];
				CurDefLevel = PurchasedDefLevelHard [GUIControler.GameSelectLevel];
				CurEnemyAttackLevel = PurchasedEnemyAttackLevelHard [GUIControler.GameSelectLevel];
			}

		}
		else
		{
			CurAttackLevel = 0;
			CurDefLevel = 0;
			CurEnemyAttackLevel = 0;
		}

		// For example, level 3 gives "軍攻撃+15%".
		ShowTextLabel[0].text = "軍攻撃+" + (CurAttackLevel * 5) + "%";
		ShowTextLabel[1].text = "軍防衛+" + (CurDefLevel * 5) + "%";
		ShowTextLabel[2].text = "敵攻撃-" + (CurEnemyAttackLevel * 5) + "%";

		// ReastSprite only switches pips on, so pips beyond the current level keep whatever sprite
		// they had.
		ReastSprite(Buy1Sprite,CurAttackLevel);
		ReastSprite(Buy2Sprite,CurDefLevel);
		ReastSprite(Buy3Sprite,CurEnemyAttackLevel);

		BuyOK = false;
		
		
		// Each count is reloaded only when its key exists; otherwise the value already in memory
		// stays.
		if (PlayerPrefsX.HasKey(GlobalGameDate.DiamondIndex))
		{
			GlobalGameDate.DiamondCount = PlayerPrefsX.GetInt(GlobalGameDate.DiamondIndex);
		}
		if (PlayerPrefsX.HasKey(GlobalGameDate.StoneIndex))
		{
			GlobalGameDate.StoneCount = PlayerPrefsX.GetInt(GlobalGameDate.StoneIndex);
		}
		if (PlayerPrefsX.HasKey(GlobalGameDate.FireIndex))
		{
			GlobalGameDate.FireCount = PlayerPrefsX.GetInt(GlobalGameDate.FireIndex);
		}
		if (PlayerPrefsX.HasKey(GlobalGameDate.IceDiskIndex))
		{
			GlobalGameDate.IceDiskCount = PlayerPrefsX.GetInt(GlobalGameDate.IceDiskIndex);
		}
		if (PlayerPrefsX.HasKey(GlobalGameDate.FireDiskIndex))
		{
			GlobalGameDate.FireDiskCount = PlayerPrefsX.GetInt(GlobalGameDate.FireDiskIndex);
		}

		if (PlayerPrefsX.HasKey(GlobalGameDate.GoldIndex))
		{
			GlobalGameDate.GoldCount = PlayerPrefsX.GetInt(GlobalGameDate.GoldIndex);
		}
	}

	void Update () {
		ShowGolds.text = GlobalGameDate.GetTotalDiamondCount().ToString();
		// Counts above 99 only display as "99"; the stored count is not changed.
		if (GlobalGameDate.StoneCount > 99) BuyGood[0].text = "99"; else BuyGood[0].text = GlobalGameDate.StoneCount.ToString();
		if (GlobalGameDate.FireCount > 99) BuyGood[1].text = "99"; else BuyGood[1].text = GlobalGameDate.FireCount.ToString();
		if (GlobalGameDate.IceDiskCount > 99) BuyGood[2].text = "99"; else BuyGood[2].text = GlobalGameDate.IceDiskCount.ToString();
		if (GlobalGameDate.FireDiskCount > 99) BuyGood[3].text = "99"; else BuyGood[3].text = GlobalGameDate.FireDiskCount.ToString();
		if (GlobalGameDate.GoldCount > 99) BuyGood[4].text = "99"; else BuyGood[4].text = GlobalGameDate.GoldCount.ToString();

		if (GameManager.isGameDialog)
		{
			ShowTextLabel[0].enabled = false; 
			ShowTextLabel[1].enabled = false; 
			ShowTextLabel[2].enabled = false; 
		}
		else
		{
			ShowTextLabel[0].enabled = true; 
			ShowTextLabel[1].enabled = true; 
			ShowTextLabel[2].enabled = true; 
		}

		// Redraws the pips and labels at once, because Start will not run again for this screen.
		if (BuyOK)
		{
			BuyOK = false;
			CurAttackLevel = 5;
			CurDefLevel = 5;
			CurEnemyAttackLevel = 5;

			ReastSprite(Buy1Sprite,CurAttackLevel);
			ReastSprite(Buy2Sprite,CurDefLevel);
			ReastSprite(Buy3Sprite,CurEnemyAttackLevel);

			ShowTextLabel[0].text = "軍攻撃+" + (CurAttackLevel * 5) + "%";
			ShowTextLabel[1].text = "軍防衛+" + (CurDefLevel * 5) + "%";
			ShowTextLabel[2].text = "敵攻撃-" + (CurEnemyAttackLevel * 5) + "%";
		}

	}

	/// <summary>
	/// Lights the first Level pips. For example, Level 2 changes sprite[0] and sprite[1], and Level
	/// 0 changes nothing. Level must not exceed sprite.Length.
	/// </summary>
	void ReastSprite (UISprite[] sprite ,int Level)
	{
		for (int i = 0; i < Level; i++) 
		{
			sprite[i].spriteName = "readybuylevel2";
		}	
	}

	/// <summary>
	/// Runs by name from the confirmation dialog that Buy1 sets up. The live level and the stage's
	/// table both rise by one, so Start restores the level on a later visit. UMBuy receives the
	/// item id, quantity and price as strings.
	/// </summary>
	void Buy1OK()
	{
		CurAttackLevel += 1;

		if (GUIControler.GameSelectLevel < 31)
		{
			if (GameManager.EnenmyAILevel == 0)
			{
				PurchasedAttackLevelEasy[GUIControler.GameSelectLevel] += 1;
			}
			else if (GameManager.EnenmyAILevel == 1)
			{
				PurchasedAttackLevelNormal[GUIControler.GameSelectLevel] += 1;
			}
			else if (GameManager.EnenmyAILevel == 2)
			{
				PurchasedAttackLevelHard[GUIControler.GameSelectLevel] += 1;
			}
		}

		GlobalGameDate.DiamondCount -= 15;

		MiPayControler.UMBuy(new string[]{"Item7","1","15"});

		ReastSprite(Buy1Sprite,CurAttackLevel);
		ShowTextLabel[0].text = "軍攻撃+" + (CurAttackLevel * 5) + "%";
	}

	/// <summary>
	/// Named as the dialog callback by every not-enough-crystals branch.
	/// </summary>
	void ShowCharge()
	{

	}

	/// <summary>
	/// Returns at once while a dialog is open. With under 15 crystals it shows the shortage notice
	/// (type -1). Below level 5 it asks to confirm the next step, for example level 2 asks about
	/// "+15%". At level 5 it shows the max-level notice.
	/// </summary>
	void Buy1()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		if (GlobalGameDate.GetTotalDiamondCount() < 15)
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
		}
		else
		{
			if (CurAttackLevel < 5)
				SureBuy("軍攻撃+" + ((CurAttackLevel + 1)*5) + "%，購入しますか？","Buy1OK",100);
			else
				NowFull();
		}
	}

	/// <summary>
	/// Same as Buy1OK for defense, reported as Item8.
	/// </summary>
	void Buy2OK()
	{
		CurDefLevel += 1;

		if (GUIControler.GameSelectLevel < 31)
		{
			if (GameManager.EnenmyAILevel == 0)
			{
				PurchasedDefLevelEasy[GUIControler.GameSelectLevel] += 1;
			}
			else if (GameManager.EnenmyAILevel == 1)
			{
				PurchasedDefLevelNormal[GUIControler.GameSelectLevel] += 1;
			}
			else if (GameManager.EnenmyAILevel == 2)
			{
				PurchasedDefLevelHard[GUIControler.GameSelectLevel] += 1;
			}
		}

		GlobalGameDate.DiamondCount -= 15;

		MiPayControler.UMBuy(new string[]{"Item8","1","15"});

		ReastSprite(Buy2Sprite,CurDefLevel);
		ShowTextLabel[1].text = "軍防衛+" + (CurDefLevel * 5) +"%";
	}

	/// <summary>
	/// Same flow as Buy1, for the defense boost.
	/// </summary>
	void Buy2()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		if (GlobalGameDate.GetTotalDiamondCount() < 15)
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
		}
		else
		{
			if (CurDefLevel < 5)
				SureBuy("軍防衛+" + ((CurDefLevel + 1)*5)+ "%，購入しますか？","Buy2OK",100);
			else
				NowFull();
		}
	}

	/// <summary>
	/// Same as Buy1OK for enemy attack, reported as Item9.
	/// </summary>
	void Buy3OK()
	{
		CurEnemyAttackLevel += 1;

		if (GUIControler.GameSelectLevel < 31)
		{
			if (GameManager.EnenmyAILevel == 0)
			{
				PurchasedEnemyAttackLevelEasy[GUIControler.GameSelectLevel] += 1;
			}
			else if (GameManager.EnenmyAILevel == 1)
			{
				PurchasedEnemyAttackLevelNormal[GUIControler.GameSelectLevel] += 1;
			}
			else if (GameManager.EnenmyAILevel == 2)
			{
				PurchasedEnemyAttackLevelHard[GUIControler.GameSelectLevel] += 1;
			}
		}

		GlobalGameDate.DiamondCount -= 15;

		MiPayControler.UMBuy(new string[]{"Item9","1","15"});

		ReastSprite(Buy3Sprite,CurEnemyAttackLevel);
		ShowTextLabel[2].text = "敵攻撃-"+ (CurEnemyAttackLevel * 5) +"%";
	}

	/// <summary>
	/// Same flow as Buy1, for the enemy-attack boost.
	/// </summary>
	void Buy3()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		if (GlobalGameDate.GetTotalDiamondCount() < 15)
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
		}
		else
		{
			if (CurEnemyAttackLevel < 5)
				SureBuy("敵攻撃-" + ((CurEnemyAttackLevel + 1)*5)+ "%，購入しますか？","Buy3OK",100);
			else
				NowFull();
		}
	}

	/// <summary>
	/// Assigns 5 rather than adding, so all three boosts end full whatever they were before. The
	/// flat cost of 150 is charged either way.
	/// </summary>
	void Buy4OK()
	{
		CurAttackLevel = 5;
		CurDefLevel = 5;
		CurEnemyAttackLevel = 5;

		ShowTextLabel[0].text = "軍攻撃+" + (CurAttackLevel * 5) + "%";
		ShowTextLabel[1].text = "軍防衛+" + (CurDefLevel * 5) + "%";
		ShowTextLabel[2].text = "敵攻撃-" + (CurEnemyAttackLevel * 5) + "%";

		if (GUIControler.GameSelectLevel < 31)
		{
			if (GameManager.EnenmyAILevel == 0)
			{
				PurchasedAttackLevelEasy[GUIControler.GameSelectLevel] = 5;
				PurchasedDefLevelEasy[GUIControler.GameSelectLevel] = 5;
				PurchasedEnemyAttackLevelEasy[GUIControler.GameSelectLevel] = 5;
			}
			else if (GameManager.EnenmyAILevel == 1)
			{
				PurchasedAttackLevelNormal[GUIControler.GameSelectLevel] = 5;
				PurchasedDefLevelNormal[GUIControler.GameSelectLevel] = 5;
				PurchasedEnemyAttackLevelNormal[GUIControler.GameSelectLevel] = 5;
			}
			else if (GameManager.EnenmyAILevel == 2)
			{
				PurchasedAttackLevelHard[GUIControler.GameSelectLevel] = 5;
				PurchasedDefLevelHard[GUIControler.GameSelectLevel] = 5;
				PurchasedEnemyAttackLevelHard[GUIControler.GameSelectLevel] = 5;
			}
		}

		GlobalGameDate.DiamondCount -= 150;
		
		MiPayControler.UMBuy(new string[]{"Item10","1","150"});

		ReastSprite(Buy1Sprite,CurAttackLevel);
		ReastSprite(Buy2Sprite,CurDefLevel);
		ReastSprite(Buy3Sprite,CurEnemyAttackLevel);
	}

	/// <summary>
	/// Offered while any boost is below 5; for example, levels 5, 5, 3 still cost 150. There is no
	/// dialog check of its own, but SureBuy and NowFull both return early while a dialog is open.
	/// </summary>
	void Buy4()
	{
		if (GlobalGameDate.GetTotalDiamondCount() < 150)
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
		}
		else
		{
			if (CurAttackLevel < 5 || CurDefLevel < 5 || CurEnemyAttackLevel < 5)
				SureBuy("購入しますか？","Buy4OK",100);
			else
				NowFull();
		}
	}

	void BuyGoldsOK()
	{

	}

	/// <summary>
	/// Opens the crystal top-up screen through GUIControler rather than a confirmation dialog.
	/// </summary>
	void BuyGolds()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		gui.ShowCharge();
	}
	
	/// <summary>
	/// Item counts are saved immediately, unlike boost levels, which are only written into the
	/// static tables.
	/// </summary>
	void BuyGood1OK()
	{
		GlobalGameDate.DiamondCount -= GameShopControler.Price[0];
		GlobalGameDate.StoneCount += 1;

		MiPayControler.UMBuy(new string[]{"Item1","1",GameShopControler.Price[0].ToString()});

		GlobalGameDate.SaveGameDate("");
	}
	
	/// <summary>
	/// BuyGood1 to BuyGood5 share one pattern, with these pairings of price slot, counter and
	/// reported item: 1 is Price[0], StoneCount, Item1; 2 is Price[1], FireCount, Item2; 3 is
	/// Price[4], IceDiskCount, Item5; 4 is Price[5], FireDiskCount, Item6; 5 is Price[2],
	/// GoldCount, Item3.
	/// </summary>
	void BuyGood1()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[0])
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
			return;
		}
		else
		{
			SureBuy("購入しますか？","BuyGood1OK",100);
		}
	}
	
	void BuyGood2OK()
	{
		GlobalGameDate.DiamondCount -= GameShopControler.Price[1];
		GlobalGameDate.FireCount += 1;
		
		MiPayControler.UMBuy(new string[]{"Item2","1",GameShopControler.Price[1].ToString()});

		GlobalGameDate.SaveGameDate("");
	}
	
	void BuyGood2()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[1])
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
			return;
		}
		else
		{
			SureBuy("購入しますか？","BuyGood2OK",100);
		}
	}

	void BuyGood3OK()
	{
		GlobalGameDate.DiamondCount -= GameShopControler.Price[4];
		GlobalGameDate.IceDiskCount += 1;
		
		MiPayControler.UMBuy(new string[]{"Item5","1",GameShopControler.Price[4].ToString()});
		
		GlobalGameDate.SaveGameDate("");
	}
	
	void BuyGood3()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}
		
		if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[4])
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
			return;
		}
		else
		{
			SureBuy("購入しますか？","BuyGood3OK",100);
		}
	}

	void BuyGood4OK()
	{
		GlobalGameDate.DiamondCount -= GameShopControler.Price[5];
		GlobalGameDate.FireDiskCount += 1;
		
		MiPayControler.UMBuy(new string[]{"Item6","1",GameShopControler.Price[5].ToString()});
		
		GlobalGameDate.SaveGameDate("");
	}
	
	void BuyGood4()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}
		
		if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[5])
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
			return;
		}
		else
		{
			SureBuy("購入しますか？","BuyGood4OK",100);
		}
	}

	void BuyGood5OK()
	{
		GlobalGameDate.DiamondCount -= GameShopControler.Price[2];
		GlobalGameDate.GoldCount += 1;
		
		MiPayControler.UMBuy(new string[]{"Item3","1",GameShopControler.Price[2].ToString()});
		
		GlobalGameDate.SaveGameDate("");
	}
	
	void BuyGood5()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}
		
		if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[2])
		{
			SureBuy("水晶が足りません！","ShowCharge",-1);
			return;
		}
		else
		{
			SureBuy("購入しますか？","BuyGood5OK",100);
		}
	}

	/// <summary>
	/// Creates the dialog through gui.SureDialog and fills in its DialogText: message, callback
	/// method name, this GameObject as target, and type. Type -1 is used for notices and 100 for
	/// purchase confirmations. Because it returns while a dialog is open, only one dialog exists at
	/// a time.
	/// </summary>
	void SureBuy (string showtext,string functionName,int type)
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		GameObject sure = gui.SureDialog ();
		DialogText dft = sure.GetComponent<DialogText> ();
		dft.textlabel.text = showtext;
		dft.functionName = functionName;
		dft.target = gameObject;
		dft.DilaTextType = type;
	}

	/// <summary>
	/// Same as the shortage branch of SureBuy, but it sets no callback name or target.
	/// </summary>
	void NotMoney ()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}
		
		GameObject sure = gui.SureDialog ();
		DialogText dft = sure.GetComponent<DialogText> ();
		dft.textlabel.text = "水晶が足りません！";
		dft.DilaTextType = -1;
	}

	/// <summary>
	/// Max-level notice of type -1 with no callback.
	/// </summary>
	void NowFull ()
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}
		
		GameObject sure = gui.SureDialog ();
		DialogText dft = sure.GetComponent<DialogText> ();
		dft.textlabel.text = "最高に達している！";
		dft.DilaTextType = -1;
	}

	/// <summary>
	/// Index becomes the dialog type. Indices 2, 3, 4, 5, 9 and 10 all get the same prompt; any
	/// other index leaves the label text as the dialog created it.
	/// </summary>
	void ShowSure(int Index)
	{
		if (GameManager.isGameDialog) 
		{
			return;
		}

		GameObject sure = gui.SureDialog ();
		DialogText dft = sure.GetComponent<DialogText> ();
		switch (Index) {
		
		case 2:
			dft.textlabel.text = "購入しますか？";
			break;
		case 3:
			dft.textlabel.text = "購入しますか？";
			break;
		case 4:
			dft.textlabel.text = "購入しますか？";
			break;
		case 5:
			dft.textlabel.text = "購入しますか？";
			break;
		case 9:
			dft.textlabel.text = "購入しますか？";
			break;
		case 10:
			dft.textlabel.text = "購入しますか？";
			break;
		}
		
		dft.DilaTextType = Index;
	}
}
