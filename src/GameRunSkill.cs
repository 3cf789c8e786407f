/*
 * Drives the battle item bar of five consumables and a speed button. UseSkill1 spends a gold item
 * at once for 500 gold and 250 mana. UseSkill2 to UseSkill5 only arm their slot by writing it to
 * the static isShowSkill and showing that slot's animation. With no item left, each of them opens
 * the battle shop on the matching slot instead. Update counts down the per-slot cooldowns, draws
 * them as sprite fill, shows item counts capped at 99 and hides the counts while dialogs, pause,
 * scripts or teaching are active; ChangeGameSpeed cycles EnemyAI.gamespeed, with tutorial and
 * per-level exceptions.
 */
using UnityEngine;

public class GameRunSkill : MonoBehaviour
{
	public UISprite[] CollingSprite;
	public UILabel GoldsCountLabel;
	public UILabel GoldsStoneLabel;
	public UILabel GoldsFireLabel;
	public UILabel GoldsXiaoIceLabel;
	public UILabel GoldsXiaoFireLabel;
	public UISprite GameSpeedBg;
	public GameObject[] GameSkill;
	public GameObject[] AnimationSkill;
	private initGame init;
	private GameGUIControler gui;
	/// <summary>
	/// Cooldown length per slot in seconds, set in the Inspector; nowtime holds what is left.
	/// Update divides nowtime by maketime for the fill, so a slot with maketime 10 and 4 seconds
	/// left shows 0.4.
	/// </summary>
	public float[] maketime = new float[5];
	private float[] nowtime = new float[5];
	/// <summary>
	/// 0 means no slot is armed, 1 to 4 name the armed slot, and a negative value -k asks Update to
	/// start slot k's cooldown. Start resets it because a static field keeps its value across scene
	/// loads.
	/// </summary>
	public static int isShowSkill = 0;
	private void Start()
	{
		this.init = Camera.mainCamera.GetComponent<initGame>();
		this.gui = GameObject.Find("GameGUIControler").GetComponent<GameGUIControler>();
		GameRunSkill.isShowSkill = 0;
		for (int i = 0; i < this.AnimationSkill.Length; i++)
		{
			this.AnimationSkill[i].renderer.enabled = false;
		}
		this.InitActive();
		if (PlayerPrefsX.HasKey(GlobalGameDate.G))
		{
			GlobalGameDate.N = PlayerPrefsX.GetInt(GlobalGameDate.G);
		}
	}
	/// <summary>
	/// Update also calls this every frame, so on level 1 the five item buttons stay off even if
	/// something else activates them; GameSkill[5] is left alone.
	/// </summary>
	private void InitActive()
	{
		if (GUIControler.GameSelectLevel == 1)
		{
			this.GameSkill[0].SetActiveRecursively(false);
			this.GameSkill[1].SetActiveRecursively(false);
			this.GameSkill[2].SetActiveRecursively(false);
			this.GameSkill[3].SetActiveRecursively(false);
			this.GameSkill[4].SetActiveRecursively(false);
		}
	}
	private void Update()
	{
		if (GameRunSkill.isShowSkill < 0)
		{
			// Example: an isShowSkill of -3 sets nowtime[3] to maketime[3] and clears the request.
			// Slot 0 cannot be requested this way, because -0 is not negative, and values below -4
			// index past the five-slot arrays.
			this.nowtime[-GameRunSkill.isShowSkill] = this.maketime[-GameRunSkill.isShowSkill];
			GameRunSkill.isShowSkill = 0;
		}
		this.InitActive();
		for (int i = 0; i < this.nowtime.Length; i++)
		{
			if (this.nowtime[i] > 0f)
			{
				this.nowtime[i] -= Time.deltaTime;
				// Clamping to exactly 0 matters. UseSkill2 to UseSkill5 require nowtime == 0f, so
				// a slightly negative remainder would fail both that test and the > 0 countdown
				// test and keep the slot locked.
				if (this.nowtime[i] <= 0f)
				{
					this.nowtime[i] = 0f;
				}
			}
			if (this.CollingSprite[i].gameObject.active)
			{
				this.CollingSprite[i].fillAmount = this.nowtime[i] / this.maketime[i];
				if (GameRunSkill.isShowSkill == 0)
				{
					this.AnimationSkill[i].renderer.enabled = false;
				}
			}
		}
		// An isUseSkill of 1 shows the animations of slots 0 and 2, 2 shows only slot 2, and 3
		// shows only slot 0. UseSkill1 moves 1 to 2 and 3 to -1, which in both cases drops slot 0
		// from this set.
		if (GameManager.isUseSkill == 1)
		{
			this.AnimationSkill[0].renderer.enabled = true;
			this.AnimationSkill[2].renderer.enabled = true;
		}
		else
		{
			if (GameManager.isUseSkill == 2)
			{
				this.AnimationSkill[2].renderer.enabled = true;
			}
			else
			{
				if (GameManager.isUseSkill == 3)
				{
					this.AnimationSkill[0].renderer.enabled = true;
				}
			}
		}
		if (this.CollingSprite[0].gameObject.active)
		{
			// Only the label is capped; a count of 150 shows "99" while GlobalGameDate.GoldCount
			// stays 150.
			this.GoldsCountLabel.text = GlobalGameDate.GoldCount.ToString();
			if (GlobalGameDate.GoldCount >= 99)
			{
				this.GoldsCountLabel.text = "99";
			}
		}
		if (this.CollingSprite[1].gameObject.active)
		{
			this.GoldsStoneLabel.text = GlobalGameDate.StoneCount.ToString();
			if (GlobalGameDate.StoneCount >= 99)
			{
				this.GoldsStoneLabel.text = "99";
			}
		}
		if (this.CollingSprite[2].gameObject.active)
		{
			this.GoldsFireLabel.text = GlobalGameDate.FireCount.ToString();
			if (GlobalGameDate.FireCount >= 99)
			{
				this.GoldsFireLabel.text = "99";
			}
		}
		if (this.CollingSprite[3].gameObject.active)
		{
			this.GoldsXiaoIceLabel.text = GlobalGameDate.IceDiskCount.ToString();
			if (GlobalGameDate.IceDiskCount >= 99)
			{
				this.GoldsXiaoIceLabel.text = "99";
			}
		}
		if (this.CollingSprite[4].gameObject.active)
		{
			this.GoldsXiaoFireLabel.text = GlobalGameDate.FireDiskCount.ToString();
			if (GlobalGameDate.FireDiskCount >= 99)
			{
				this.GoldsXiaoFireLabel.text = "99";
			}
		}
		// On level 1, script variable 0 values of 201 and -1 are the same two values
		// ChangeGameSpeed handles first. Here they move the speed button to z -0.1 and show its
		// animation; any other state puts it back at z 0.
		if (GUIControler.GameSelectLevel == 1 && (ScriptGlobleDate.Script_LocalSystemVariates[0] == 201 || ScriptGlobleDate.Script_LocalSystemVariates[0] == -1))
		{
			this.GameSkill[5].transform.localPosition = CTools.getVector3(this.GameSkill[5].transform.localPosition.x, this.GameSkill[5].transform.localPosition.y, -0.1f);
			this.AnimationSkill[5].renderer.enabled = true;
		}
		else
		{
			this.GameSkill[5].transform.localPosition = CTools.getVector3(this.GameSkill[5].transform.localPosition.x, this.GameSkill[5].transform.localPosition.y, 0f);
			this.AnimationSkill[5].renderer.enabled = false;
		}
		// These are the same four conditions that make every UseSkill method return early.
		if (GameManager.isGameDialog || GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
		{
			this.GoldsCountLabel.enabled = false;
			this.GoldsStoneLabel.enabled = false;
			this.GoldsFireLabel.enabled = false;
			this.GoldsXiaoIceLabel.enabled = false;
			this.GoldsXiaoFireLabel.enabled = false;
		}
		else
		{
			this.GoldsCountLabel.enabled = true;
			this.GoldsStoneLabel.enabled = true;
			this.GoldsFireLabel.enabled = true;
			this.GoldsXiaoIceLabel.enabled = true;
			this.GoldsXiaoFireLabel.enabled = true;
		}
	}
	private void InitAnimation()
	{
		for (int i = 0; i < this.AnimationSkill.Length; i++)
		{
			this.AnimationSkill[i].renderer.enabled = false;
		}
	}
	private void SureBuy(string showtext, string functionName, int ShowIndex)
	{
		if (GameChargeControler.IsSureBuy)
		{
			return;
		}
		GameChargeControler.IsSureBuy = true;
		DialogText dialogText = this.gui.ShowSureDialog().GetComponent<DialogText>();
		dialogText.textlabel.text = showtext;
		dialogText.functionName = functionName;
		dialogText.target = base.gameObject;
		dialogText.DilaTextType = ShowIndex;
	}
	/// <summary>
	/// Unlike the other slots, this spends the item at once, with no arming and no cooldown check.
	/// If the current task is TaskID9 and still open, its counter rises and is capped at
	/// ShowTaskCount[TaskID9], which marks the task done; with a target of 3 and a count of 2, the
	/// count becomes 3 and the state 1. The UMUse report uses Item3 with Price[2], the same pairing
	/// the shop uses for its slot 0.
	/// </summary>
	private void UseSkill1()
	{
		if (GameManager.isGameDialog || GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
		{
			return;
		}
		if (GlobalGameDate.GoldCount > 0)
		{
			GlobalGameDate.GoldCount--;
			this.init.playerCastle.playerGolds += 500;
			this.init.playerCastle.playerMp += 250;
			GameOver.UseGoods++;
			if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID9 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
			{
				GameTaskControler.CurTaskCount++;
				if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID9])
				{
					GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID9];
					GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
				}
				GameTaskControler.SaveTaskCount();
			}
			if (GameManager.isUseSkill == 1)
			{
				GameManager.isUseSkill = 2;
			}
			else
			{
				if (GameManager.isUseSkill == 3)
				{
					GameManager.isUseSkill = -1;
				}
			}
			MiPayControler.UMUse(new string[]
			{
				"Item3",
				"1",
				GameShopControler.Price[2].ToString()
			});
			GlobalGameDate.SaveGameDate(string.Empty);
		}
		else
		{
			if (!GameManager.isGameDialog)
			{
				// ShowIndex is set right after the shop is created, before its Start runs, so the
				// shop shows the button of the empty item.
				GameRunShopControler shop = this.gui.ShowShop().GetComponent<GameRunShopControler>();
				shop.ShowIndex = 0;
			}
		}
	}
	private void UseSkill2()
	{
		if (GameManager.isGameDialog || GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
		{
			return;
		}
		if (GlobalGameDate.StoneCount > 0)
		{
			// Arming needs an item, the slot not already armed and a cooldown of exactly 0.
			// InitAnimation hides every animation first so that only this slot's animation shows;
			// the item count is not changed here.
			if (GameRunSkill.isShowSkill != 1 && this.nowtime[1] == 0f)
			{
				GameRunSkill.isShowSkill = 1;
				this.InitAnimation();
				this.AnimationSkill[1].renderer.enabled = true;
			}
		}
		else
		{
			if (!GameManager.isGameDialog)
			{
				GameRunShopControler shop = this.gui.ShowShop().GetComponent<GameRunShopControler>();
				shop.ShowIndex = 1;
			}
		}
	}
	private void UseSkill3()
	{
		if (GameManager.isGameDialog || GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
		{
			return;
		}
		if (GlobalGameDate.FireCount > 0)
		{
			if (GameRunSkill.isShowSkill != 2 && this.nowtime[2] == 0f)
			{
				GameRunSkill.isShowSkill = 2;
				this.InitAnimation();
				this.AnimationSkill[2].renderer.enabled = true;
			}
		}
		else
		{
			if (!GameManager.isGameDialog)
			{
				GameRunShopControler shop = this.gui.ShowShop().GetComponent<GameRunShopControler>();
				shop.ShowIndex = 2;
			}
		}
	}
	private void UseSkill4()
	{
		if (GameManager.isGameDialog || GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
		{
			return;
		}
		if (GlobalGameDate.IceDiskCount > 0)
		{
			if (GameRunSkill.isShowSkill != 3 && this.nowtime[3] == 0f)
			{
				GameRunSkill.isShowSkill = 3;
				this.InitAnimation();
				this.AnimationSkill[3].renderer.enabled = true;
			}
		}
		else
		{
			if (!GameManager.isGameDialog)
			{
				GameRunShopControler shop = this.gui.ShowShop().GetComponent<GameRunShopControler>();
				shop.ShowIndex = 3;
			}
		}
	}
	private void UseSkill5()
	{
		if (GameManager.isGameDialog || GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
		{
			return;
		}
		if (GlobalGameDate.FireDiskCount > 0)
		{
			if (GameRunSkill.isShowSkill != 4 && this.nowtime[4] == 0f)
			{
				GameRunSkill.isShowSkill = 4;
				this.InitAnimation();
				this.AnimationSkill[4].renderer.enabled = true;
			}
		}
		else
		{
			if (!GameManager.isGameDialog)
			{
				GameRunShopControler shop = this.gui.ShowShop().GetComponent<GameRunShopControler>();
				shop.ShowIndex = 4;
			}
		}
	}
	/// <summary>
	/// Outside the listed levels, normal play cycles the speed 1, 2, 3, 1 from level 2 on and 1, 2,
	/// 1 on level 1, and the sprite name follows the value, as in "gamespeed3". A script variable 0
	/// of 201 or -1 ends teaching and sets a fixed speed instead. Teaching in any other state
	/// blocks the button.
	/// </summary>
	private void ChangeGameSpeed()
	{
		if (PlayingGUIManager.IsInTeaching && ScriptGlobleDate.Script_LocalSystemVariates[0] != 201 && ScriptGlobleDate.Script_LocalSystemVariates[0] != -1)
		{
			return;
		}
		if (GUIControler.GameSelectLevel == 7 || GUIControler.GameSelectLevel == 10 || GUIControler.GameSelectLevel == 13 || GUIControler.GameSelectLevel == 14 || GUIControler.GameSelectLevel == 15 || GUIControler.GameSelectLevel == 19 || GUIControler.GameSelectLevel == 25 || GUIControler.GameSelectLevel == 27 || GUIControler.GameSelectLevel == 29)
		{
			// This uses the two-argument SureBuy with no callback name, so the dialog carries only
			// this text, and it still sets IsSureBuy.
			this.SureBuy("このハードルを加速することはできません", string.Empty);
		}
		else
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[0] == 201)
			{
				PlayingGUIManager.IsInTeaching = false;
				ScriptGlobleDate.Script_LocalSystemVariates[0] = 2;
				EnemyAI.gamespeed = 2;
				this.GameSpeedBg.spriteName = "gamespeed" + EnemyAI.gamespeed;
			}
			else
			{
				if (ScriptGlobleDate.Script_LocalSystemVariates[0] == -1)
				{
					PlayingGUIManager.IsInTeaching = false;
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 11;
					ScriptGlobleDate.Script_LocalSystemVariates[5] = 3;
					EnemyAI.gamespeed = 1;
					this.GameSpeedBg.spriteName = "gamespeed" + EnemyAI.gamespeed;
				}
				else
				{
					if (EnemyAI.gamespeed == 1 || (EnemyAI.gamespeed == 2 && GUIControler.GameSelectLevel > 1))
					{
						EnemyAI.gamespeed++;
						this.GameSpeedBg.spriteName = "gamespeed" + EnemyAI.gamespeed;
					}
					else
					{
						// A gamespeed of 3 or higher, or of 2 on level 1, resets to 1, so a value
						// above 3 set elsewhere also falls back to 1.
						if (EnemyAI.gamespeed >= 3 || (EnemyAI.gamespeed == 2 && GUIControler.GameSelectLevel == 1))
						{
							EnemyAI.gamespeed = 1;
							this.GameSpeedBg.spriteName = "gamespeed" + EnemyAI.gamespeed;
						}
					}
				}
			}
		}
	}
	private void SureBuy(string showtext, string functionName)
	{
		if (GameChargeControler.IsSureBuy)
		{
			return;
		}
		GameChargeControler.IsSureBuy = true;
		DialogText dialogText = this.gui.ShowSureDialog().GetComponent<DialogText>();
		dialogText.textlabel.text = showtext;
		dialogText.functionName = functionName;
		dialogText.target = base.gameObject;
		dialogText.DilaTextType = -1;
	}
}
