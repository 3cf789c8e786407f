/*
 * Runs the one-item purchase popup opened during battle. OnBuy1 checks the crystal total against
 * the item's price and opens either a not-enough message or a confirmation dialog that names
 * OnBuy1OK as its callback. When invoked, OnBuy1OK deducts the price, adds one item, reports the
 * sale and saves. While the popup exists, Update keeps GameManager.isGameDialog raised;
 * OnClosedThis lowers it together with the pause flag and destroys the popup, unless a
 * confirmation is still pending.
 */
using System;
using UnityEngine;

/// <summary>
/// In-battle item shop for one item, picked by ShowIndex (0 to 4) and paid in crystals
/// (GlobalGameDate.DiamondCount).
/// </summary>
public class GameRunShopControler : MonoBehaviour
{
	public UILabel GoldsShow;
	public UISprite ButtonSprite;
	private MiPayControler Mipay;
	private GameGUIControler gui;
	public int ShowIndex;
	/// <summary>
	/// Raised whenever this shop opens a dialog; while it is set, Update hides the crystal count.
	/// </summary>
	public static bool isGameRunShopshow;
	/// <summary>
	/// Callers set ShowIndex right after ShowShop returns, and Start runs later, before the first
	/// Update, so the sprite chosen here already sees that value.
	/// </summary>
	private void Start()
	{
		this.Mipay = GameObject.Find("AdsManager").GetComponent<MiPayControler>();
		this.gui = GameObject.Find("GameGUIControler").GetComponent<GameGUIControler>();
		this.InitLanguage();
	}
	private void InitLanguage()
	{
		// Values outside 0 to 4 leave the button sprite as it is.
		switch (this.ShowIndex)
		{
		case 0:
			this.ButtonSprite.spriteName = "GameRunShopgold";
			break;
		case 1:
			this.ButtonSprite.spriteName = "GameRunShopstone";
			break;
		case 2:
			this.ButtonSprite.spriteName = "GameRunShopFire";
			break;
		case 3:
			this.ButtonSprite.spriteName = "GameRunShopXiaoIce";
			break;
		case 4:
			this.ButtonSprite.spriteName = "GameRunShopXiaoFire";
			break;
		}
	}
	private void Update()
	{
		// Set every frame so that battle input guarded by this flag, such as the item buttons in
		// GameRunSkill, stays blocked for as long as the shop is open.
		GameManager.isGameDialog = true;
		if (GameRunShopControler.isGameRunShopshow)
		{
			this.GoldsShow.gameObject.SetActiveRecursively(false);
		}
		else
		{
			this.GoldsShow.gameObject.SetActiveRecursively(true);
			this.GoldsShow.text = GlobalGameDate.GetTotalDiamondCount().ToString();
		}
	}
	private void NotMoney()
	{
		GameRunShopControler.isGameRunShopshow = true;
		DialogText dialogText = this.gui.ShowSureDialog().GetComponent<DialogText>();
		if (Application.systemLanguage == SystemLanguage.Japanese)
		{
			dialogText.textlabel.text = "水晶が足りません！";
		}
		else
		{
			dialogText.textlabel.text = "Crystal Not Enough!";
		}
		dialogText.DilaTextType = -2;
	}
	private void SureBuy(string showtext, string functionName)
	{
		// GameChargeControler.IsSureBuy is shared with GameRunSkill; while it is set, a second tap
		// opens no new dialog and OnClosedThis refuses to close the shop.
		if (GameChargeControler.IsSureBuy)
		{
			return;
		}
		GameRunShopControler.isGameRunShopshow = true;
		GameChargeControler.IsSureBuy = true;
		DialogText dialogText = this.gui.ShowSureDialog().GetComponent<DialogText>();
		dialogText.textlabel.text = showtext;
		// OnBuy1OK is not called directly anywhere in this class; it is reached only through this
		// callback name with this object as target.
		dialogText.functionName = functionName;
		dialogText.target = base.gameObject;
		dialogText.DilaTextType = 100;
	}
	private void Purchased()
	{
		DialogText dialogText = this.gui.ShowSureDialog().GetComponent<DialogText>();
		dialogText.textlabel.text = "購入されています！";
		dialogText.DilaTextType = -1;
	}
	/// <summary>
	/// ShowIndex maps to a price slot that does not follow index order: 0 uses Price[2], 1 uses
	/// Price[0], 2 uses Price[1], 3 uses Price[4], 4 uses Price[5]. The item name reported to UMBuy
	/// must stay matched to that slot. Example: index 3 takes Price[4] crystals, adds one IceDiskCount and
	/// reports "Item5".
	/// </summary>
	private void OnBuy1OK()
	{
		switch (this.ShowIndex)
		{
		case 0:
			// The price slot charged here must match the slot OnBuy1 checked for the same
			// ShowIndex, or the check and the charge would use different amounts.
			GlobalGameDate.DiamondCount -= GameShopControler.Price[2];
			GlobalGameDate.GoldCount++;
			MiPayControler.UMBuy(new string[]
			{
				"Item3",
				"1",
				GameShopControler.Price[2].ToString()
			});
			GlobalGameDate.SaveGameDate(string.Empty);
			break;
		case 1:
			GlobalGameDate.DiamondCount -= GameShopControler.Price[0];
			GlobalGameDate.StoneCount++;
			MiPayControler.UMBuy(new string[]
			{
				"Item1",
				"1",
				GameShopControler.Price[0].ToString()
			});
			GlobalGameDate.SaveGameDate(string.Empty);
			break;
		case 2:
			GlobalGameDate.DiamondCount -= GameShopControler.Price[1];
			GlobalGameDate.FireCount++;
			MiPayControler.UMBuy(new string[]
			{
				"Item2",
				"1",
				GameShopControler.Price[1].ToString()
			});
			GlobalGameDate.SaveGameDate(string.Empty);
			break;
		case 3:
			GlobalGameDate.DiamondCount -= GameShopControler.Price[4];
			GlobalGameDate.IceDiskCount++;
			MiPayControler.UMBuy(new string[]
			{
				"Item5",
				"1",
				GameShopControler.Price[4].ToString()
			});
			GlobalGameDate.SaveGameDate(string.Empty);
			break;
		case 4:
			GlobalGameDate.DiamondCount -= GameShopControler.Price[5];
			GlobalGameDate.FireDiskCount++;
			MiPayControler.UMBuy(new string[]
			{
				"Item6",
				"1",
				GameShopControler.Price[5].ToString()
			});
			GlobalGameDate.SaveGameDate(string.Empty);
			break;
		}
	}
	/// <summary>
	/// The check is a strict less-than on GetTotalDiamondCount, so a total exactly equal to the
	/// price goes on to confirmation; with a price of 30 and a total of 30, the buy is offered.
	/// </summary>
	private void OnBuy1()
	{
		switch (this.ShowIndex)
		{
		case 0:
			if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[2])
			{
				this.NotMoney();
			}
			else
			{
				this.SureBuy("購入しますか？", "OnBuy1OK");
			}
			break;
		case 1:
			if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[0])
			{
				this.NotMoney();
			}
			else
			{
				this.SureBuy("購入しますか？", "OnBuy1OK");
			}
			break;
		case 2:
			if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[1])
			{
				this.NotMoney();
			}
			else
			{
				this.SureBuy("購入しますか？", "OnBuy1OK");
			}
			break;
		case 3:
			if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[4])
			{
				this.NotMoney();
			}
			else
			{
				this.SureBuy("購入しますか？", "OnBuy1OK");
			}
			break;
		case 4:
			if (GlobalGameDate.GetTotalDiamondCount() < GameShopControler.Price[5])
			{
				this.NotMoney();
			}
			else
			{
				this.SureBuy("購入しますか？", "OnBuy1OK");
			}
			break;
		}
	}
	private void OnBuy2OK()
	{
	}
	private void OnBuy3OK()
	{
	}
	private void OnBuy4OK()
	{
	}
	private void OnBuy2()
	{
		this.OnBuy2OK();
	}
	private void OnBuy3()
	{
		this.OnBuy3OK();
	}
	private void OnBuy4()
	{
		this.OnBuy4OK();
	}
	/// <summary>
	/// Closing while a confirmation targets this object would destroy the dialog's callback target,
	/// so the method returns until IsSureBuy is cleared. Otherwise it releases the dialog and pause
	/// flags, asks the GUI to close the pause screen and destroys the shop.
	/// </summary>
	private void OnClosedThis()
	{
		if (GameChargeControler.IsSureBuy)
		{
			return;
		}
		GameManager.isGameDialog = false;
		GameManager.isGamePause = false;
		this.gui.ClosePause();
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
