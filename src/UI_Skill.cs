/*
 * Drives the skill purchase panel, where ButtonList[i] stands for slot i+1 of PlayingGUIManager's
 * parallel slot arrays (skillunlock, skillPrice, now_activetime, max_activetime). Each frame
 * updateskill recolours the buttons from each slot's unlock state and the player's gold, Update
 * draws cooldown fill, and updateTeach toggles tutorial animations by level and script step.
 * OnClickOK buys on a second click of the same button: it sets the slot to state 2 and charges
 * gold. It then either spawns a draggable button through InitButtonSkill or sets a castle flag,
 * depending on the chosen force. OnActivate fills the description label from per-force text
 * tables.
 */
using UnityEngine;

public class UI_Skill : MonoBehaviour {

	//--------------------------------------------------------
	public GameObject[] ButtonList;		//所有技能按钮
	/// <summary>
	/// Prefab cloned by InitButtonSkill for each bought skill that gets its own button; the copies
	/// are parented under the PlayingGUIManager object.
	/// </summary>
	public GameObject NewSkillButton;	//可拖动的技能对象
	public UILabel desc;				//技能描述文本

	private GameObject gamerun;		//游戏主程序
	private PlayingGUIManager playingGUI;	//游戏UI脚本
	private GameManager gameManager;			//地图管理脚本

	/// <summary>
	/// Swapped onto a button's Foreground sprite, with full fill, whenever its slot is in state 3.
	/// </summary>
	public string SkillOkSpriteName;		//购买完毕以后显示的图片

	/// <summary>
	/// updateTeach addresses entries by fixed positions (0 to 5, 7 and 9). InitTeach hides every
	/// non-null entry at start, and in levels 1 and 2 entry i also sets the draw depth of
	/// ButtonList[i]'s Background.
	/// </summary>
	public SkeletonAnimation[] TeachAnimation;		//教学动画动画


	private GameEffectAudioControl EffectAudioControler;

	/// <summary>
	/// Name of the last clicked button; OnClickOK only attempts a purchase when a click repeats
	/// this name, so a first click merely selects.
	/// </summary>
	private string currentname;
	
	/// <summary>
	/// Counts the OnActivate calls that are swallowed before descriptions start being written.
	/// </summary>
	private int checkboxIndex;
	
	//----------------------------------------------------

	private string[] humandescText={"重甲勇士-タフな接近戦単位","聖光術-味方1名を治療","稲妻-敵1名を電撃","聖堂騎士-ダッシュ技能を持つ重型単位",
	"凍石戦車-大きい氷岩を発射する遠距離攻撃単位","銃士-ドワーフと銃の完璧な組み合わせ","雷石砲塔-火力が強い重砲の砦","吹雪-一群の敵を氷結（一定時間持続）",
		"信仰-法力回復速度をアップ","信仰-法力回復速度を急速アップ","信仰-法力回復速度を大幅アップ"};
	
	private string[] elvesdescText={"ジャングル猟師-行動機敏な接近戦単位","矢雨-矢を発射して区域にダメージ","魔力護盾- 自分側の1名が短時間無敵","猟魔箭手-行動機敏な精霊アーチャー",
	"魔影幻像-味方1名をコピー","戦争の古木-法力回復速度を大幅アップ","ドルイド僧-強力な法師。敵の魂を束縛","よける2 -全ての単位の回避確率2%アップ",
		"精灵族召唤石头人","パンダ忍者-敵を気絶させて後方に転送","よける1 -全ての単位の回避確率1%アップ"};
	
	private string[] orcsdescText={"獣族勇士-普通の接近戦単位","獣族巨獣-行動が遅い巨大接近戦単位","吹手裏剣手-毒液吹き矢を使用する遠距離攻撃単位","毒ガス沼沢-ダメージを受け続ける毒雲を生成",
	"悪魔の像-週囲敵単位のHPを消耗させる","落とし穴-敵1名を捉える","霊の巫医-死者の亡霊を召喚して作戦","犠牲-自分側1名を犠牲に法力を獲得",
		"略奪1 -敵を倒したら一定確率で金貨1枚を獲得","略奪2 -敵を倒したら一定確率で金貨3枚を獲得","备用"};
	
	
	//--------------------------------------------------
	
	
	private string[] humandescText_en={"Armor Warriors","Holy Light","Lightning","Knight","Chariot","Musketeer","Turret","Blizzard","Faith:More Magic","Faith2","Faith3"};
		
	private string[] elvesdescText_en={"Forest Ranger","Volley","Natural Shield","Forest archer","Natural replication","Ancient of War","Druid","Dodge1:Chance 1%","精灵族召唤石头人","Panda Ninja","Dodge2:Chance 2%"};
	

	private string[] orcsdescText_en={"Orc Warriors","Orc Monsters","Poison darter","Swamp gas","Demon Statue","Trap","Witch Doctor","Sacrifice","Plunder1:kill enemy get gold","Plunder2:kill enemy get more gold","备用"};
	//--------------------------------------------------

	private int clickindex=-1;	// 当前选定的技能按钮序号	
	
	/// <summary>
	/// Indexed by slot (0 to 11) in InitButtonSkill: a 0 entry picks the "jzq" prefix for the cost
	/// animation name, any other value picks "jzm".
	/// </summary>
	private int[] HumanMoney = new int[]{0,0,1,1,0,0,0,0,1,0,0,0};
	private int[] ElvesMoney = new int[]{0,0,1,1,0,0,0,0,0,1,0,0};
	private int[] OrcsMoney  = new int[]{0,0,0,0,1,0,1,0,1,0,0,0};
	//--------------------------------------------------
	public static string[] humanskillName={"uihumanpeasant","uihumanskill1","uihumanskill2","uihumanskill3","uihumanskill4","uihumanskill5","uihumanskill6","uihumanskill7","uihumanskill8","uihumanskill9","uihumanskill10","uihumanskill11",};
	public static string[] elvesskillName={"uielvespeasant","uielvesskill1","uielvesskill2","uielvesskill3","uielvesskill4","uielvesskill5","uielvesskill6","uielvesskill7","uielvesskill8","uielvesskill9","uielvesskill10","uielvesskill11",};
	public static string[] orcsskillName={"uiorcspeasant","uiorcsskill1","uiorcsskill2","uiorcsskill3","uiorcsskill4","uiorcsskill5","uiorcsskill6","uiorcsskill7","uiorcsskill8","uiorcsskill9","uiorcsskill10","uiorcsskill10",};
	//--------------------------------------------------
	
	public static int[] Human = new int[]{0,1,6,7,3,4,2,5,8,9,10,11};
	public static int[] Elves = new int[]{0,1,8,6,2,7,5,3,9,10,4,11};
	public static int[] Orcs  = new int[]{0,1,3,2,8,5,6,4,7,9,10,11};
	
	//--------------------------------------------------

	public static int teachingTwo;

	// Use this for initialization
	void Start () {
		gameManager = Camera.mainCamera.GetComponent<GameManager>();
		gamerun = GameObject.Find("GameRun_Group");
		playingGUI = gamerun.GetComponent<PlayingGUIManager>();
		EffectAudioControler = Camera.mainCamera.GetComponentInChildren<GameEffectAudioControl>();
		
		// References are fetched first because updateskillGold, updateskill and InitAnimation all
		// read playingGUI.
		updateskillGold();
		updateskill();
		
		InitAnimation();
		InitTeach();
	}

	/// <summary>
	/// Hides every tutorial animation so that updateTeach alone decides which ones appear; null
	/// entries are skipped.
	/// </summary>
	void InitTeach()
	{
		if(TeachAnimation!=null)
		{
			for(int i=0;i<TeachAnimation.Length;i++)
			{
				if(TeachAnimation[i]!=null)
				{
					TeachAnimation[i].gameObject.active=false;
				}
			}
		}
	}

	//--------------------------------------------------
	void InitAnimation()
	{
		// Only slots in state -1 show the UIAnimationButton, in its normal pose; the others hide
		// its renderer. This runs only from Start, so a slot that leaves state -1 later keeps the
		// setting it got here.
		for(int i=0;i<ButtonList.Length;i++)
		{
			UIAnimationButton bAnim = ButtonList[i].GetComponentInChildren<UIAnimationButton>();
			if(playingGUI.skillunlock[i+1]==-1)
			{
				bAnim.renderer.enabled=true;
				bAnim.setNormalState();	
			}
			else
			{
				bAnim.renderer.enabled=false;
			}
		}
	}

	//--------------------------------------------------
	void updateskillGold()
	{
		// Writes each button's price label from skillPrice[i+1]; this runs once from Start, and
		// updateskill later hides the label for state -1 or 2 and above.
		for(int i=0;i<ButtonList.Length;i++)
		{
			UILabel label = ButtonList[i].GetComponentInChildren<UILabel>();
			label.text = playingGUI.skillPrice[i+1].ToString();
		}
	}

	//--------------------------------------------------
	void updateskill()
	{
		// Runs every frame from Update. For button i it reads slot i+1, and state -1 or 2 and
		// above hides both the price label and the gold sprite.
		for(int i=0;i<ButtonList.Length;i++)
		{
			if(playingGUI.skillunlock[i+1]>=2||playingGUI.skillunlock[i+1]==-1)
			{
				UILabel label = ButtonList[i].GetComponentInChildren<UILabel>();
				label.enabled = false;
			}
			UISprite[] Sprites = ButtonList[i].GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in Sprites)
			{
				if(playingGUI.skillunlock[i+1]>=2||playingGUI.skillunlock[i+1]==-1)
				{
					if(sprite.name=="gold")
					{
						sprite.enabled = false;
					}
				}
				
				// Branches are tried in order: -1 hides every sprite, 3 swaps the Foreground, 0
				// greys, state 1 with too little gold darkens, and anything else is white.
				// Example: price 50 with 30 gold in state 1 gives the 0.388 tint, while 60 gold
				// gives white.
				if(playingGUI.skillunlock[i+1]==-1)
				{
					sprite.enabled=false;
				}
				else if(playingGUI.skillunlock[i+1]==3)
				{
					if(sprite.name=="Foreground")
					{
						sprite.spriteName = SkillOkSpriteName;
						sprite.fillAmount = 1;
					}
				}
				else if(playingGUI.skillunlock[i+1]==0)
				{
					// The gold sprite keeps its colour in every tint branch.
					if(sprite.name!="gold")
					{
						sprite.color = Color.grey;
					}
				}
				else if(playingGUI.skillPrice[i+1]>playingGUI.playercastle.playerGolds&&playingGUI.skillunlock[i+1]==1)
				{
					if(sprite.name!="gold")
					{
						sprite.color = new Color(0.388f,0.388f,0.388f);
					}
				}
				else
				{
					if(sprite.name!="gold")
					{
						sprite.color = Color.white;
					}
				}

				// The Checkmark shows only on the button whose slot equals clickindex, and never
				// while that slot is in state -1.
				if(sprite.name=="Checkmark")
				{
					if((i+1)==clickindex)
					{
						if(playingGUI.skillunlock[i+1]==-1)
						{
							sprite.enabled = false;
						}
						else
						{
							sprite.enabled = true;
						}
					}
					else
					{
						sprite.enabled = false;
					}
				}
			}
		}
	}

	//--------------------------------------------------
	// Update is called once per frame
	void Update () 
	{
		updateTeach();
		updateskill();
	
		// now_activetime is indexed by slot, so slot i draws on ButtonList[i-1]. While the value
		// is above zero, the Foreground fill is now_activetime over max_activetime; for example, 3
		// of 6 gives 0.5, and a fresh purchase starts at full.
		for(int i=0;i<playingGUI.now_activetime.Length;i++)
		{
			if(playingGUI.now_activetime[i]>0)
			{
				UISprite[] Sprites = ButtonList[i-1].GetComponentsInChildren<UISprite>();
				foreach(UISprite sprite in Sprites)
				{
					if(sprite.gameObject.name=="Foreground")
					{
						sprite.fillAmount = playingGUI.now_activetime[i]/playingGUI.max_activetime[i];
					}
				}
			}
		}
	}

	/// <summary>
	/// Each branch pairs a level (GUIControler.GameSelectLevel) with a script step in
	/// Script_LocalSystemVariates[0]. The listed animation is shown while the step matches and
	/// hidden otherwise, so it follows the step frame by frame.
	/// </summary>
	void updateTeach()
	{
		if(TeachAnimation!=null&&TeachAnimation.Length>0)
		{
			if(GUIControler.GameSelectLevel==1)
			{
				//暴力反抗
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==5)  //攻城战斗开始时
				{
					if(TeachAnimation[0]!=null)
					{
						TeachAnimation[0].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[0]!=null)
					{
						TeachAnimation[0].gameObject.active = false;
					}
				}
				//雷电法师
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==9)
				{
					if(TeachAnimation[1]!=null)
					{
						TeachAnimation[1].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[1]!=null)
					{
						TeachAnimation[1].gameObject.active = false;
					}
				}
			}
			if(GUIControler.GameSelectLevel==2)
			{
				//暴力反抗
				if(!PlayingGUIManager.ShowTeaching&&ScriptGlobleDate.Script_LocalSystemVariates[0]==13)  //攻城战斗开始时
				{
					if(TeachAnimation[2]!=null)
					{
						// Level 2 also requires PlayingGUIManager.ShowTeaching to be false. At
						// step 13, after slot 1 is bought (sum 1) only animation 2 shows; after
						// slot 3 (sum 3) only animation 0 shows; before either purchase both show.
						if(teachingTwo==1)
						{
							TeachAnimation[0].gameObject.active=false;
							TeachAnimation[2].gameObject.active=true;
						}
						else if(teachingTwo==3)
						{
							TeachAnimation[0].gameObject.active=true;
							TeachAnimation[2].gameObject.active=false;
						}
						else
						{
							TeachAnimation[0].gameObject.active=true;
							TeachAnimation[2].gameObject.active=true;
						}
					}
				}
				else
				{
					if(TeachAnimation[2]!=null)
					{
						TeachAnimation[0].gameObject.active = false;
						TeachAnimation[2].gameObject.active = false;
					}
				}
				//神父
				if(!PlayingGUIManager.ShowTeaching&&ScriptGlobleDate.Script_LocalSystemVariates[0]==16)
				{
					if(TeachAnimation[5]!=null)
					{
						TeachAnimation[5].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[5]!=null)
					{
						TeachAnimation[5].gameObject.active = false;
					}
				}
			}
			if(GUIControler.GameSelectLevel==6)
			{
				//德鲁伊
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==2)
				{
					if(TeachAnimation[3]!=null)
					{
						TeachAnimation[3].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[3]!=null)
					{
						TeachAnimation[3].gameObject.active = false;
					}
				}
			}
			if(GUIControler.GameSelectLevel==8)
			{
				//蜡树枝干
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==2)
				{
					if(TeachAnimation[4]!=null)
					{
						TeachAnimation[4].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[4]!=null)
					{
						TeachAnimation[4].gameObject.active = false;
					}
				}
			}
			if(GUIControler.GameSelectLevel==9)
			{
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==1)
				{
					if(TeachAnimation[7]!=null)
					{
						TeachAnimation[7].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[7]!=null)
					{
						TeachAnimation[7].gameObject.active = false;
					}
				}
			}
			// Levels 8 and 14 share animation 4, at steps 2 and 3 respectively.
			if(GUIControler.GameSelectLevel==14)
			{
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==3)
				{
					if(TeachAnimation[4]!=null)
					{
						TeachAnimation[4].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[4]!=null)
					{
						TeachAnimation[4].gameObject.active = false;
					}
				}
			}
			// Level 21 reuses animations 1 to 3: 1 and 2 together at step 2, and 3 at step 4.
			if(GUIControler.GameSelectLevel==21)
			{
				//神树召唤
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==2)
				{
					if(TeachAnimation[1]!=null)
					{
						TeachAnimation[1].gameObject.active = true;
					}
					if(TeachAnimation[2]!=null)
					{
						TeachAnimation[2].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[1]!=null)
					{
						TeachAnimation[1].gameObject.active = false;
					}
					if(TeachAnimation[2]!=null)
					{
						TeachAnimation[2].gameObject.active = false;
					}
				}
				//地精头领
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==4)
				{
					if(TeachAnimation[3]!=null)
					{
						TeachAnimation[3].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[3]!=null)
					{
						TeachAnimation[3].gameObject.active = false;
					}
				}
			}
			if(GUIControler.GameSelectLevel==22)
			{
				//召唤美杜莎
				if(ScriptGlobleDate.Script_LocalSystemVariates[0]==2)
				{
					if(TeachAnimation[9]!=null)
					{
						TeachAnimation[9].gameObject.active = true;
					}
				}
				else
				{
					if(TeachAnimation[9]!=null)
					{
						TeachAnimation[9].gameObject.active = false;
					}
				}
			}
		
		}
		// This block runs even when TeachAnimation is null or empty. In levels 1 and 2, for each
		// TeachAnimation index, the Background of ButtonList[i] goes to depth 101 while its
		// animation is active and back to 4 otherwise, so the highlighted button draws above
		// lower-depth widgets.
		if(GUIControler.GameSelectLevel==1||GUIControler.GameSelectLevel==2)
		{
			for(int i=0;i<TeachAnimation.Length;i++)
			{
				UISprite[] sprites = ButtonList[i].GetComponentsInChildren<UISprite>();
				foreach(UISprite sp in sprites)
				{
					if(sp.name=="Background")
					{
						if(TeachAnimation[i].gameObject.active)
						{
							sp.depth = 101;
						}
						else
						{
							sp.depth = 4;
						}
					}
				}
			}
		}
	}
	//--------------------------------------------------
	void OnActivate()
	{
		// The first calls only count: while checkboxIndex is below 10 (force 1) or 11 (other
		// forces), it is incremented and the method returns. So 10 or 11 activations pass before
		// any description is written.
		if(GameManager.PlayerSelectForce==1)
		{
			if(checkboxIndex<10)
			{
				checkboxIndex++;
				return;
			}
		}
		else
		{
			if(checkboxIndex<11)
			{
				checkboxIndex++;
				return;
			}	
		}
		
		// Matches UICheckbox.current to a button by name and shows the text at the same position.
		// Force 0 reads humandescText, 2 reads elvesdescText and 1 reads orcsdescText; any other
		// force leaves the label unchanged.
		for(int i=0;i<ButtonList.Length;i++)
		{
			if(UICheckbox.current.name == ButtonList[i].name)
			{
				switch(GameManager.PlayerSelectForce)
				{
					case 0:
						desc.text = humandescText[i];
						break;
					case 2:
						desc.text = elvesdescText[i];
						break;
					case 1:
						desc.text = orcsdescText[i];
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Carries out the same purchase as OnClickOK's non-tutorial branch, behind the same state 1
	/// and gold test, for the tutorial steps. Example: price 40 with 100 gold leaves 60 gold, sets
	/// state 2 and refills now_activetime to max_activetime.
	/// </summary>
	private void ShowTeaching(GameObject Cobject)
	{
		if(playingGUI.skillunlock[clickindex]==1&&playingGUI.skillPrice[clickindex]<=playingGUI.playercastle.playerGolds)
		{
			playingGUI.skillunlock[clickindex]=2;
			playingGUI.now_activetime[clickindex] = playingGUI.max_activetime[clickindex];
			playingGUI.playercastle.playerGolds-=playingGUI.skillPrice[clickindex];
			EffectAudioControler.PlayButtonActive();
			// Most slots spawn a draggable button via InitButtonSkill, but human slots 9 to 11,
			// orc slots 9 and 10, and elf slots 8 and 11 set castle flags instead. Orc slot 11
			// does neither and only changes state and gold.
			switch(GameManager.PlayerSelectForce)
			{
				case 0:
					if(clickindex<=8)
					{
						InitButtonSkill(Cobject);
					}
					else
					{
						switch(clickindex)
						{
							case 9:
								playingGUI.playercastle.CastleHumanSkill1 = true;
								break;
							case 10:
								playingGUI.playercastle.CastleHumanSkill2 = true;
								break;
							case 11:
								playingGUI.playercastle.CastleHumanSkill3 = true;
								break;
						}
					}
				break;
				case 2:
					if(clickindex==8)
					{
						playingGUI.playercastle.CastleElvesSkill1 = true;
					}
					else if(clickindex==11)
					{
						playingGUI.playercastle.CastleElvesSkill2 = true;
					}
					else
					{
						InitButtonSkill(Cobject);
					}
				break;
				case 1:
					if(clickindex<=8)
					{
						InitButtonSkill(Cobject);
					}
					else
					{
						switch(clickindex)
						{
							case 9:
								playingGUI.playercastle.CastleOrcsSkill1 = true;
								break;
							case 10:
								playingGUI.playercastle.CastleOrcsSkill2 = true;
								break;
						}
					}
				break;
			}
			// The panel closes only after a successful purchase; a refused click leaves it open.
			gameManager.CloseUI();
		}
	}

	void OnClickOK (GameObject Cobject) 
	{
		
		// The slot number comes from the clicked object's name, so button names must parse as
		// integers; int.Parse throws otherwise.
		clickindex = int.Parse(Cobject.name);	
		

		// A locked slot (-1) only plays the press pose; the purchase tests below need state 1, so
		// they refuse it.
		if(playingGUI.skillunlock[clickindex]==-1)
		{
			UIAnimationButton bAnim = ButtonList[clickindex-1].GetComponentInChildren<UIAnimationButton>();
			bAnim.setPressState();
		}
		

		// A first click, or a click on a different button, only records the name and returns; the
		// next click on the same button attempts the purchase. Example: clicking 3 then 5 selects
		// 5, and clicking 5 again buys it.
		if(Cobject.name!=currentname)
		{
			currentname = Cobject.name;
			return;
		}
		
		// In tutorial mode, purchases happen only for the listed level, slot and step
		// combinations. Each one ends the tutorial by clearing IsInTeaching and setting
		// ShowTeaching.
		if(PlayingGUIManager.IsInTeaching)
		{
			//教学－暴力反抗
			if(GUIControler.GameSelectLevel==1 && clickindex==1 && ScriptGlobleDate.Script_LocalSystemVariates[0]==5)
			{
				ShowTeaching(Cobject);
				PlayingGUIManager.IsInTeaching=false;
				PlayingGUIManager.ShowTeaching=true;
			}
			//教学－雷电法师
			if(GUIControler.GameSelectLevel==1 && clickindex==2 && ScriptGlobleDate.Script_LocalSystemVariates[0]==9)
			{
				PlayingGUIManager.IsInTeaching=false;
				ShowTeaching(Cobject);
				PlayingGUIManager.ShowTeaching=true;
			}
			//教学－暴力反抗&&传说骑士
			if(GUIControler.GameSelectLevel==2)
			{
				if(clickindex==3||clickindex==1)
				{
					if(ScriptGlobleDate.Script_LocalSystemVariates[0]==13)  //攻城战斗开始时
					{
						// Slots 1 and 3 sum to 4, so the tutorial ends only after both are bought.
						// Only a click that ShowTeaching turns into a purchase (state 1 and gold
						// enough) counts.
						if(playingGUI.skillunlock[clickindex]==1&&playingGUI.skillPrice[clickindex]<=playingGUI.playercastle.playerGolds)
							teachingTwo+=clickindex;
						// The sum must be updated before this call, because the purchase moves the
						// slot to state 2, after which the same test would fail.
						ShowTeaching(Cobject);
						if(teachingTwo>=4)
						{
							PlayingGUIManager.IsInTeaching=false;
							PlayingGUIManager.ShowTeaching=true;
						}
					}
				}
			}
			//教学－神父（非传说骑士）
			if(GUIControler.GameSelectLevel==2 && clickindex==6 && ScriptGlobleDate.Script_LocalSystemVariates[0]==16)
			{
				ShowTeaching(Cobject);
				PlayingGUIManager.IsInTeaching=false;
				PlayingGUIManager.ShowTeaching=true;
			}
		}
		else
		{
			// Repeats ShowTeaching's purchase inline, so a change to one has to be mirrored in the
			// other.
			if(playingGUI.skillunlock[clickindex]==1&&playingGUI.skillPrice[clickindex]<=playingGUI.playercastle.playerGolds)
			{
				playingGUI.skillunlock[clickindex]=2;
				playingGUI.now_activetime[clickindex] = playingGUI.max_activetime[clickindex];
				playingGUI.playercastle.playerGolds-=playingGUI.skillPrice[clickindex];
				EffectAudioControler.PlayButtonActive();
				
				switch(GameManager.PlayerSelectForce)
				{
					case 0:
						if(clickindex<=8)
						{
							InitButtonSkill(Cobject);
						}
						else
						{
							switch(clickindex)
							{
								case 9:
									playingGUI.playercastle.CastleHumanSkill1 = true;
									break;
								case 10:
									playingGUI.playercastle.CastleHumanSkill2 = true;
									break;
								case 11:
									playingGUI.playercastle.CastleHumanSkill3 = true;
									break;
							}
						}
					break;
					case 2:
						if(clickindex==8)
						{
							playingGUI.playercastle.CastleElvesSkill1 = true;
						}
						else if(clickindex==11)
						{
							playingGUI.playercastle.CastleElvesSkill2 = true;
						}
						else
						{
							InitButtonSkill(Cobject);
						}
					break;
					case 1:
						if(clickindex<=8)
						{
							InitButtonSkill(Cobject);
						}
						else
						{
							switch(clickindex)
							{
								case 9:
									playingGUI.playercastle.CastleOrcsSkill1 = true;
									break;
								case 10:
									playingGUI.playercastle.CastleOrcsSkill2 = true;
									break;
							}
						}
					break;
				}
				gameManager.CloseUI();
			}
		}
	}
		
	/// <summary>
	/// Clones NewSkillButton, gives its Background the force's sprite for clickindex, names it
	/// after the clicked button and places it at the PlayingGUIManager object's origin with unit
	/// scale.
	/// </summary>
	private void InitButtonSkill(GameObject Cobject)
	{
		GameObject skillButton = Instantiate(NewSkillButton) as GameObject;
		UISkillCooling AUISkill = skillButton.GetComponent<UISkillCooling>();
		UISprite[] Sprites = skillButton.GetComponentsInChildren<UISprite>();
		
			foreach(UISprite sprite in Sprites)
			{
				if(sprite.gameObject.name=="Background")
				{
					switch(GameManager.PlayerSelectForce)
					{
					case 0:	
					sprite.spriteName=humanskillName[clickindex];
					break;
					case 2:
					sprite.spriteName=elvesskillName[clickindex];
					break;
					case 1:
					sprite.spriteName=orcsskillName[clickindex];
					break;
					}
				}
			}
			
		AUISkill.skillindex=clickindex;
		skillButton.name = Cobject.name;
		skillButton.transform.parent = playingGUI.gameObject.transform;
		skillButton.transform.localPosition = Vector3.zero;
		skillButton.transform.localScale = Vector3.one;
		
		// The cost animation name is a prefix chosen by the force's Money table plus
		// skillMakePrice for the slot. For example, human slot 3 has HumanMoney[3]=1, so it gets
		// "jzm" followed by that price; elf slot 5 instead turns StartShow off.
		switch(GameManager.PlayerSelectForce)
		{
			case 0:
				if(HumanMoney[AUISkill.skillindex]==0)
				{
					AUISkill.AnimationMoney.NormalAnim = "jzq"+playingGUI.skillMakePrice[AUISkill.skillindex].ToString();
				}
				else
				{
					AUISkill.AnimationMoney.NormalAnim = "jzm"+playingGUI.skillMakePrice[AUISkill.skillindex].ToString();
				}
				// skilltarget is filled through the Human/Elves/Orcs permutation, not directly by
				// slot.
				playingGUI.skilltarget[Human[clickindex]] = skillButton;
			break;
			case 2:
				if(AUISkill.skillindex==5)
				{
					AUISkill.AnimationMoney.StartShow = false;
				}
				else
				{
					if(ElvesMoney[AUISkill.skillindex]==0)
					{
						AUISkill.AnimationMoney.NormalAnim = "jzq"+playingGUI.skillMakePrice[AUISkill.skillindex].ToString();
					}
					else
					{
						AUISkill.AnimationMoney.NormalAnim = "jzm"+playingGUI.skillMakePrice[AUISkill.skillindex].ToString();
					}
				}
				playingGUI.skilltarget[Elves[clickindex]] = skillButton;
			break;
			case 1:
				if(OrcsMoney[AUISkill.skillindex]==0)
				{
					AUISkill.AnimationMoney.NormalAnim = "jzq"+playingGUI.skillMakePrice[AUISkill.skillindex].ToString();
				}
				else
				{	
					AUISkill.AnimationMoney.NormalAnim = "jzm"+playingGUI.skillMakePrice[AUISkill.skillindex].ToString();
				}
				playingGUI.skilltarget[Orcs[clickindex]] = skillButton;
			break;
		}
		// skillbuttonNum grows by one per spawned button; purchases that only set castle flags
		// leave it unchanged.
		playingGUI.skillbuttonNum++;
		playingGUI.UpdateSkillButtonPosition();
	}

}
