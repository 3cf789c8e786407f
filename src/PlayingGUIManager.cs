/*
 * Runs the in-match HUD for the player's force. It fills the gold, mana and goal labels, builds
 * and lays out the skill buttons, turns button presses into units or an armed targeted skill, and
 * resolves that armed skill on a later clean tap in the world. Start copies the chosen force's
 * tables into the active unlock, price and timer arrays, and InitButton then builds buttons or
 * castle flags for entries whose unlock state is 3, so that order must hold. Each Update runs the
 * tutorial and unlock gates, TimeControl's countdowns, the throttled minimap pass and the touch
 * path: a touch that begins moves the camera through the minimap, and a touch that ends without
 * moving goes to SkillControl. SkillType and IsShowHurtObjectID carry the armed skill from
 * ButtonClick to the per-force SkillControl methods and to ShowHurtObject, which keeps the target
 * markers current. Much of the flow also reads and writes static state in ScriptGlobleDate,
 * GameTaskControler and GameOver.
 */
using System;
using UnityEngine;

/// <summary>
/// Force IDs as the code uses them: 0 picks the human tables, 2 the elves tables and 1 the orcs
/// tables. Every switch on GameManager.PlayerSelectForce follows that mapping, and a value outside
/// 0 to 2 matches none of the branches.
/// </summary>
public class PlayingGUIManager : MonoBehaviour
{
	/// <summary>
	/// Minimap strip length in minimap units.
	/// </summary>
	public const float MapLength = 750f;

	/// <summary>
	/// Left offset of the minimap strip.
	/// </summary>
	private const float MapLeftOffset = 300f;

	/// <summary>
	/// Shows playercastle.playerGolds; MpNum shows playerMp; both are rewritten on every unpaused
	/// frame.
	/// </summary>
	public UILabel GoldsNum;

	public UILabel MpNum;

	/// <summary>
	/// Goal text. It is visible only for pass types 1 to 5 and 7 or lose type 4, and it is hidden
	/// while the skill panel is shown or the game is paused.
	/// </summary>
	public UILabel TimeShow;

	/// <summary>
	/// Player castle that pays for every button and skill in gold or mana, and whose castle skill
	/// flags InitButton switches on.
	/// </summary>
	public CastleAI playercastle;

	/// <summary>
	/// Button slots in display order, not skill order. A button for skill index k is stored at
	/// Human[k], Elves[k] or Orcs[k] for the active force, so every lookup of a button by SkillType
	/// must go through the same table. Empty slots stay null and are skipped by the layout and the
	/// enable and visible helpers.
	/// </summary>
	public GameObject[] skilltarget = new GameObject[12];

	/// <summary>
	/// Per-force tables with twelve entries each, indexed by skill index. initSkill pairs each one
	/// with the matching active array (skillunlock, skillPrice, skillMakePrice, max_activetime,
	/// max_maketime), and everything after Start reads only the active arrays.
	/// </summary>
	public int[] human_skillunlock = new int[12];

	public int[] human_skillPrice = new int[12];

	public int[] human_skillMakePrice = new int[12];

	public int[] elves_skillunlock = new int[12];

	public int[] elves_skillPrice = new int[12];

	public int[] elves_skillMakePrice = new int[12];

	public int[] orcs_skillunlock = new int[12];

	public int[] orcs_skillPrice = new int[12];

	public int[] orcs_skillMakePrice = new int[12];

	public float[] human_max_activetime = new float[12];

	public float[] elves_max_activetime = new float[12];

	public float[] orcs_max_activetime = new float[12];

	public float[] human_max_maketime = new float[12];

	public float[] elves_max_maketime = new float[12];

	public float[] orcs_max_maketime = new float[12];

	/// <summary>
	/// Unlock state per skill index, as the code uses it. 0 is locked. Update's level gates raise 0
	/// to 1 once the script step allows it. When a countdown ends, TimeControl raises 2 to 3 and
	/// raises the next index from 0 to 1. InitButton builds only entries at 3. Because the gates
	/// raise only from 0, they never disturb states 2 and 3.
	/// </summary>
	public int[] skillunlock = new int[12];

	public int[] skillPrice = new int[12];

	/// <summary>
	/// Price charged when a button is used, in gold or in mana depending on the skill, following
	/// the HumanMoney, ElvesMoney and OrcsMoney flags. The elves copy skill ignores it and charges
	/// half the target's maxHp instead.
	/// </summary>
	public int[] skillMakePrice = new int[12];

	public float[] max_activetime = new float[12];

	/// <summary>
	/// Per-index countdown. Any value above 0 blocks that button in ButtonClick, and TimeControl
	/// lowers it by deltaTime times EnemyAI.gamespeed until it reaches 0.
	/// </summary>
	public float[] now_activetime = new float[12];

	/// <summary>
	/// Cooldown written to the button's UISkillCooling.now_time each time a unit is made or a skill
	/// lands.
	/// </summary>
	public float[] max_maketime = new float[12];

	/// <summary>
	/// Set to true by TimeControl when that index's countdown reaches 0; nothing here sets it back
	/// to false.
	/// </summary>
	public bool[] now_activetimeOk = new bool[12];

	/// <summary>
	/// Tutorial skill button. Update shows it at the listed level and script steps and hides it in
	/// every other state.
	/// </summary>
	public GameObject SkillButton;

	/// <summary>
	/// First UISprite found under SkillButton's parent. Update raises its depth to 101 during some
	/// tutorial steps and drops it back to 13 otherwise.
	/// </summary>
	private UISprite SkillButtonBackGround;

	/// <summary>
	/// Prefab for the index 0 button; NewSkillButton2 is used for every other index.
	/// </summary>
	public GameObject NewSkillButton;

	public GameObject NewSkillButton2;

	/// <summary>
	/// Number of buttons built by InitButtonSkill. UpdateSkillButtonPosition centres the row on
	/// this count, so it has to match the number of non-null skilltarget slots.
	/// </summary>
	public int skillbuttonNum;

	/// <summary>
	/// Skill indexes overlap between forces: 2 is light for humans and arrows for elves, 5 is copy
	/// for elves and the tower for orcs, and 8 is snow for humans and sacrifice for orcs. A
	/// SkillType value only has meaning together with GameManager.PlayerSelectForce.
	/// </summary>
	public const int SKILL_LIGHT = 2;

	public const int SKILL_FLASH = 3;

	public const int SKILL_HumanTower = 7;

	public const int SKILL_SNOW = 8;

	/// <summary>
	/// Elves skill indexes, resolved to buttons through the Elves slot table.
	/// </summary>
	public const int SKILL_ARROWS = 2;

	public const int SKILL_INVINCIBLE = 3;

	public const int SKILL_COPY = 5;

	public const int SKILL_ElvesTower = 6;

	public const int SKILL_CALL = 9;

	/// <summary>
	/// Orcs skill indexes, resolved to buttons through the Orcs slot table.
	/// </summary>
	public const int SKILL_BOMB = 4;

	public const int SKILL_OrcsTower = 5;

	public const int SKILL_TRAP = 6;

	public const int SKILL_SACRIFICE = 8;

	/// <summary>
	/// When true, orc units made in ButtonClick are placed at the player castle's position, with
	/// IsInitPath cleared before changepath is sent.
	/// </summary>
	public bool PlayerNotInit;

	/// <summary>
	/// Marker set wanted by the armed skill, refreshed by Update. 0 is own live units, 1 is enemy
	/// units, 2 is damaged own units, 3 is empty tower bases (lit in Update itself), 4 is own units
	/// the player can afford to copy, and 5 is untrapped enemies. -1 means none.
	/// </summary>
	private int IsShowHurtObjectID = -1;

	/// <summary>
	/// Icon code given to each GameHurtIcon that ShowHurtObject turns on. ButtonClick sets it from
	/// 1 to 6 according to the armed skill; it stays -1 until then.
	/// </summary>
	private int IconID = -1;

	/// <summary>
	/// AudioSource on this object, fetched in Start; PlayEffect plays clips through it.
	/// </summary>
	private AudioSource SoundEffect;

	public AudioClip HumanEffectSound;

	public AudioClip ElvesEffectSound;

	public AudioClip OrcesEffectSound;

	public AudioClip NotEnoughEffectSound;

	public AudioClip ButtonActiveEffectSound;

	/// <summary>
	/// Skill index of the armed targeted skill, or 0 when nothing is armed. ButtonClick sets it.
	/// The per-force SkillControl methods reset it to 0 only after the skill actually lands, so a
	/// tap that hits no valid target leaves it armed.
	/// </summary>
	public int SkillType;

	/// <summary>
	/// initGame on the main camera. It supplies prefabs, path ids, both castles, the peasant count
	/// and the parent panel for spawned objects.
	/// </summary>
	private initGame init;

	private GameManager gameManager;

	/// <summary>
	/// GameOver component that supplies the pass and lose goal types and the parameters that the
	/// goal label reads.
	/// </summary>
	private GameOver gamePassControler;

	private string[] peasantName = new string[]
	{
		"uihumanpeasant",
		"uielvespeasant",
		"uiorcspeasant"
	};

	/// <summary>
	/// 1 marks skill indexes paid in mana and 0 those paid in gold. InitButtonSkill picks the jzm
	/// or jzq price animation from it, and the entries set to 1 here (2, 3 and 8) are exactly the
	/// human skills that ButtonClick checks against playerMp.
	/// </summary>
	private int[] HumanMoney = new int[]
	{
		0,
		0,
		1,
		1,
		0,
		0,
		0,
		0,
		1,
		0,
		0,
		0
	};

	/// <summary>
	/// Elves flags: 2, 3 and 9 are the mana skills. Index 5, the copy skill, is special-cased in
	/// InitButtonSkill, and its price animation is hidden.
	/// </summary>
	private int[] ElvesMoney = new int[]
	{
		0,
		0,
		1,
		1,
		0,
		0,
		0,
		0,
		0,
		1,
		0,
		0
	};

	/// <summary>
	/// Orc flags: 4, 6 and 8 are the mana skills bomb, trap and sacrifice.
	/// </summary>
	private int[] OrcsMoney = new int[]
	{
		0,
		0,
		0,
		0,
		1,
		0,
		1,
		0,
		1,
		0,
		0,
		0
	};

	/// <summary>
	/// Parent that unit and gold minimap icons are moved under before they are positioned in
	/// minimap units.
	/// </summary>
	public Transform GUIParent;

	/// <summary>
	/// Minimap frame marking the camera's view. Start sets its width and LateUpdate slides it each
	/// frame.
	/// </summary>
	public GameObject SelectBg;

	/// <summary>
	/// Fog strip on the minimap; its local x is MapMiwuStartPosition plus MapMiwuPosition.
	/// </summary>
	public GameObject MapMiwu;

	/// <summary>
	/// Fog offset past its start. After each advance, mapControl sets it so that
	/// MapMiwuStartPosition + MapMiwuPosition equals the frontmost own unit's x plus 300. Item and
	/// skill placement refuse touches whose world x lies beyond that sum. It is static, so Start
	/// resets it to 0 for each match.
	/// </summary>
	public static float MapMiwuPosition;

	/// <summary>
	/// Local x of MapMiwu as placed in the scene, read in Start.
	/// </summary>
	public static float MapMiwuStartPosition;

	/// <summary>
	/// Front x at the last fog advance. mapControl advances the fog only when the new front is at
	/// least this far, so the fog never moves back.
	/// </summary>
	private float PreMapMiwuPosition;

	/// <summary>
	/// Scratch vector reused by LateUpdate, ScreenControl and mapControl for both positions and
	/// scales. Every use writes all three components before assigning it.
	/// </summary>
	private Vector3 NowPosition = new Vector3(0f, 0f, 0f);

	/// <summary>
	/// Object whose collider bounds define the minimap touch area that ScreenControl maps to camera
	/// x.
	/// </summary>
	public GameObject TouchMap;

	/// <summary>
	/// Object whose world x marks the right end of the level. Minimap and camera math treat world x
	/// from 0 up to this value as the full map.
	/// </summary>
	private GameObject mapend;

	/// <summary>
	/// Visible world width of the main orthographic camera, computed as orthographicSize times 2
	/// times aspect. For example, size 320 at aspect 1.5 gives 960.
	/// </summary>
	private float width;

	/// <summary>
	/// Points of the iTween path named mypath, expected in increasing x; getPath maps a touch's x
	/// onto them.
	/// </summary>
	private Vector3[] path;

	/// <summary>
	/// Skill index to display slot for humans, a permutation of 0 to 11. For example, skill 2 goes
	/// to slot 6 and skill 7 to slot 5, so buttons appear in slot order rather than index order.
	/// </summary>
	private int[] Human = new int[]
	{
		0,
		1,
		6,
		7,
		3,
		4,
		2,
		5,
		8,
		9,
		10,
		11
	};

	/// <summary>
	/// Elves skill index to slot. For example, skill 2 (arrows) goes to slot 8 and skill 10 to slot
	/// 4.
	/// </summary>
	private int[] Elves = new int[]
	{
		0,
		1,
		8,
		6,
		2,
		7,
		5,
		3,
		9,
		10,
		4,
		11
	};

	/// <summary>
	/// Orcs skill index to slot. For example, skill 4 (bomb) goes to slot 8 and skill 8 (sacrifice)
	/// to slot 7.
	/// </summary>
	private int[] Orcs = new int[]
	{
		0,
		1,
		3,
		2,
		8,
		5,
		6,
		4,
		7,
		9,
		10,
		11
	};

	/// <summary>
	/// Supplies the SkillObject prefabs for the ice disc and fire disc items in ProduceC.
	/// </summary>
	private GameGUIControler gui;

	/// <summary>
	/// Camera that renders the GUI. ScreenControl and SkillControl cast rays from it to find
	/// minimap and button hits.
	/// </summary>
	public Camera UICameraUsed;

	/// <summary>
	/// Tap flag shared by all touches. It is set positive when a touch begins and cleared when any
	/// touch moves or ends, so a touch that moves never reaches SkillControl.
	/// </summary>
	private float MouseTouchTimes;

	/// <summary>
	/// Path segment index last found by getPath. Callers zero it first, because getPath leaves it
	/// unchanged when it clamps to an end of the path.
	/// </summary>
	private int movepathid;

	/// <summary>
	/// Call counter for mapControl's one-in-three throttle. Update also treats 0 as the signal to
	/// refresh the hurt markers.
	/// </summary>
	private int mapTimes;

	/// <summary>
	/// Reused buffer holding init.selectpath, startpath and endpath, sent with changepath to each
	/// new unit; it is refilled before every send.
	/// </summary>
	private int[] setpath = new int[3];

	/// <summary>
	/// A value of 0 means the ready sound may play. Otherwise it counts up from 0.1 and returns to
	/// 0 once it reaches 2, so ready sounds are spaced roughly 1.9 seconds apart in unpaused play.
	/// </summary>
	private float EffectTime;

	/// <summary>
	/// Score for the level 2 tutorial step 13. Index 1 adds 1, index 3 adds 3, and a score of 4 or
	/// more ends the step.
	/// </summary>
	private int teachingTwo;

	/// <summary>
	/// Static tutorial flag. While it is false, Update shows SkillButton at the listed level 1 and
	/// 2 script steps. While it is true, TimeControl watches for the countdown that ends each of
	/// those steps.
	/// </summary>
	public static bool ShowTeaching;

	/// <summary>
	/// Static lock while a tutorial step waits for one specific button: touchMap ignores touches,
	/// and ButtonClick takes only its tutorial branch. TimeControl sets it at level 1 step 5, and
	/// CreatObject clears it.
	/// </summary>
	public static bool IsInTeaching = false;

	private Vector3 testPoint = new Vector3(0f, 0f, 0f);

	private void Awake()
	{
	}

	/// <summary>
	/// Collects scene references and resets the static fog and tutorial state, which otherwise
	/// would keep last match's values. It then sizes the minimap view frame and runs initSkill
	/// before InitButton, because InitButton reads the active unlock and price arrays that
	/// initSkill fills.
	/// </summary>
	private void Start()
	{
		// Looks up the path named mypath and the object named mapend; all x mapping between world,
		// path and minimap depends on both.
		path = iTweenPath.GetPath("mypath");
		mapend = GameObject.Find("mapend");
		gui = GameObject.Find("GameGUIControler").GetComponent<GameGUIControler>();
		// initGame, GameManager and GameOver are all read from the main camera.
		init = Camera.mainCamera.GetComponent<initGame>();
		gameManager = Camera.mainCamera.GetComponent<GameManager>();
		gamePassControler = Camera.mainCamera.GetComponent<GameOver>();
		// Static tutorial flags are reset so a new match starts outside any tutorial step.
		IsInTeaching = false;
		ShowTeaching = false;
		// Takes the first UISprite under SkillButton's parent, which can be SkillButton's own
		// sprite or one of its siblings.
		SkillButtonBackGround = SkillButton.gameObject.transform.parent.gameObject.GetComponentInChildren<UISprite>();
		MapMiwuPosition = 0f;
		MapMiwuStartPosition = 0f;
		// The tutorial skill button starts hidden; Update shows it at the matching script steps.
		SkillButton.active = false;
		SoundEffect = GetComponent<AudioSource>();
		// Goal types that get text in Update: pass types 1 to 5 and 7, and lose type 4. Update
		// checks the same list.
		if (gamePassControler.GamePassStype == 1 || gamePassControler.GamePassStype == 2 || gamePassControler.GamePassStype == 3 || gamePassControler.GamePassStype == 4 || gamePassControler.GamePassStype == 5 || gamePassControler.GamePassStype == 7 || gamePassControler.GameOverStype == 4)
		{
			TimeShow.enabled = true;
		}
		else
		{
			TimeShow.enabled = false;
		}
		// MapMiwuStartPosition was zeroed just above, so this leaves MapMiwuPosition at 0; the
		// real start is read from MapMiwu three lines later.
		MapMiwuPosition = MapMiwuStartPosition;
		width = Camera.main.orthographicSize * 2f * Camera.main.aspect;
		// The frame's width is the visible share of the level scaled to the 750-unit strip. With
		// width 960 and mapend at x 3840, the frame is 960 * 750 / 3840 = 187.5 units wide.
		SelectBg.transform.localScale = new Vector3(width * MapLength / mapend.transform.position.x, SelectBg.transform.localScale.y, SelectBg.transform.localScale.z);
		MapMiwuStartPosition = MapMiwu.transform.localPosition.x;
		initSkill();
		InitButton();
	}

	/// <summary>
	/// Walks every skill index whose unlock state is 3. Index 0 uses NewSkillButton and the rest
	/// use NewSkillButton2. Some indexes become castle flags on playercastle instead of buttons:
	/// humans 9 to 11, elves 8 and 11, and orcs 9 and 10, while orc index 11 produces nothing.
	/// </summary>
	private void InitButton()
	{
		for (int i = 0; i < skillunlock.Length; i++)
		{
			if (skillunlock[i] == 3)
			{
				if (i == 0)
				{
					InitButtonSkill(NewSkillButton, i);
				}
				else
				{
					switch (GameManager.PlayerSelectForce)
					{
					case 0:
						if (i <= 8)
						{
							InitButtonSkill(NewSkillButton2, i);
						}
						else
						{
							switch (i)
							{
							case 9:
								playercastle.CastleHumanSkill1 = true;
								break;
							case 10:
								playercastle.CastleHumanSkill2 = true;
								break;
							case 11:
								playercastle.CastleHumanSkill3 = true;
								break;
							}
						}
						break;
					case 2:
						if (i == 8)
						{
							playercastle.CastleElvesSkill1 = true;
						}
						else if (i == 11)
						{
							playercastle.CastleElvesSkill2 = true;
						}
						else
						{
							InitButtonSkill(NewSkillButton2, i);
						}
						break;
					case 1:
						if (i <= 8)
						{
							InitButtonSkill(NewSkillButton2, i);
						}
						else
						{
							switch (i)
							{
							case 9:
								playercastle.CastleOrcsSkill1 = true;
								break;
							case 10:
								playercastle.CastleOrcsSkill2 = true;
								break;
							}
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Clones a button prefab and gives its icon for clickindex. It parents the clone here, sets
	/// its price animation, stores it in its display slot and lays out the row again. The animation
	/// name is jzq or jzm plus the price; for example, a human skill 2 priced 40 gets jzm40,
	/// because HumanMoney[2] is 1.
	/// </summary>
	private void InitButtonSkill(GameObject NewButton, int clickindex)
	{
		GameObject button = UnityEngine.Object.Instantiate(NewButton) as GameObject;
		UISkillCooling component = button.GetComponent<UISkillCooling>();
		// Only the child named Background gets the force's icon; every other sprite keeps the
		// prefab's.
		foreach (UISprite uISprite in button.GetComponentsInChildren<UISprite>())
		{
			if (uISprite.gameObject.name == "Background")
			{
				switch (GameManager.PlayerSelectForce)
				{
				case 0:
					uISprite.spriteName = UI_Skill.humanskillName[clickindex];
					break;
				case 2:
					uISprite.spriteName = UI_Skill.elvesskillName[clickindex];
					break;
				case 1:
					uISprite.spriteName = UI_Skill.orcsskillName[clickindex];
					break;
				}
			}
		}
		// skillindex is the value that ButtonClick and the SkillControl methods key on; the
		// object's name just copies it.
		component.skillindex = clickindex;
		button.name = clickindex.ToString();
		// Parenting first and then resetting local position and scale keeps the clone at unit
		// scale under this object; UpdateSkillButtonPosition sets its final spot.
		button.transform.parent = base.gameObject.transform;
		button.transform.localPosition = Vector3.zero;
		button.transform.localScale = Vector3.one;
		switch (GameManager.PlayerSelectForce)
		{
		case 0:
			if (HumanMoney[component.skillindex] == 0)
			{
				component.AnimationMoney.NormalAnim = "jzq" + skillMakePrice[component.skillindex];
			}
			else
			{
				component.AnimationMoney.NormalAnim = "jzm" + skillMakePrice[component.skillindex];
			}
			// Stored by slot, not by index; for example, human skill 2 lands in skilltarget[6].
			skilltarget[Human[clickindex]] = button;
			break;
		case 2:
			// The copy skill's cost depends on the unit picked, so its price animation is not
			// shown at the start.
			if (component.skillindex == SKILL_COPY)
			{
				component.AnimationMoney.StartShow = false;
			}
			else if (ElvesMoney[component.skillindex] == 0)
			{
				component.AnimationMoney.NormalAnim = "jzq" + skillMakePrice[component.skillindex];
			}
			else
			{
				component.AnimationMoney.NormalAnim = "jzm" + skillMakePrice[component.skillindex];
			}
			skilltarget[Elves[clickindex]] = button;
			break;
		case 1:
			if (OrcsMoney[component.skillindex] == 0)
			{
				component.AnimationMoney.NormalAnim = "jzq" + skillMakePrice[component.skillindex];
			}
			else
			{
				component.AnimationMoney.NormalAnim = "jzm" + skillMakePrice[component.skillindex];
			}
			skilltarget[Orcs[clickindex]] = button;
			break;
		}
		// The count goes up before the layout call so that the new button is included in the
		// centring.
		skillbuttonNum++;
		UpdateSkillButtonPosition();
	}

	/// <summary>
	/// Pairs each active array with the chosen force's table through CTools.ArrayCopy. A force
	/// value other than 0, 1 or 2 leaves the active arrays as they were.
	/// </summary>
	private void initSkill()
	{
		switch (GameManager.PlayerSelectForce)
		{
		case 0:
			CTools.ArrayCopy(skillunlock, human_skillunlock);
			CTools.ArrayCopy(skillPrice, human_skillPrice);
			CTools.ArrayCopy(skillMakePrice, human_skillMakePrice);
			CTools.ArrayCopy(max_activetime, human_max_activetime);
			CTools.ArrayCopy(max_maketime, human_max_maketime);
			break;
		case 2:
			CTools.ArrayCopy(skillunlock, elves_skillunlock);
			CTools.ArrayCopy(skillPrice, elves_skillPrice);
			CTools.ArrayCopy(skillMakePrice, elves_skillMakePrice);
			CTools.ArrayCopy(max_activetime, elves_max_activetime);
			CTools.ArrayCopy(max_maketime, elves_max_maketime);
			break;
		case 1:
			CTools.ArrayCopy(skillunlock, orcs_skillunlock);
			CTools.ArrayCopy(skillPrice, orcs_skillPrice);
			CTools.ArrayCopy(skillMakePrice, orcs_skillMakePrice);
			CTools.ArrayCopy(max_activetime, orcs_max_activetime);
			CTools.ArrayCopy(max_maketime, orcs_max_maketime);
			break;
		}
	}

	/// <summary>
	/// Runs after Update, so it sees any camera move ScreenControl made this frame. The frame's x
	/// maps the camera's travel range, width/2 to mapend.x - width/2, onto a range from -300 to 450
	/// minus the frame's width. For example, with width 960, mapend 3840 and a frame 187.5 wide, a
	/// camera at 480 gives -300 and one at 3360 gives 262.5.
	/// </summary>
	private void LateUpdate()
	{
		NowPosition.x = (MapLength - SelectBg.transform.localScale.x) * (Camera.mainCamera.transform.position.x - width / 2f) / (mapend.transform.position.x - width) - MapLeftOffset;
		NowPosition.y = SelectBg.transform.localPosition.y;
		NowPosition.z = SelectBg.transform.localPosition.z;
		SelectBg.transform.localPosition = NowPosition;
		// Rewrites the fog from the statics every frame with z 0, after mapControl placed it at z
		// -1.9 during Update.
		MapMiwu.transform.localPosition = CTools.getVector3(MapMiwuStartPosition + MapMiwuPosition, MapMiwu.transform.localPosition.y, 0f);
	}

	/// <summary>
	/// Order matters here. The label state and level gates run first, then the counters and labels,
	/// then TimeControl, mapControl and the marker refresh that depends on mapTimes. Touch handling
	/// comes last, so touches act on this frame's unlocks and markers.
	/// </summary>
	private void Update()
	{
		// Goal text hides while the skill panel is up or the game is paused, and otherwise follows
		// the same type list as Start.
		if (gameManager.isShowSkill || GameManager.isGamePause)
		{
			TimeShow.enabled = false;
		}
		else if (gamePassControler.GamePassStype == 1 || gamePassControler.GamePassStype == 2 || gamePassControler.GamePassStype == 3 || gamePassControler.GamePassStype == 4 || gamePassControler.GamePassStype == 5 || gamePassControler.GamePassStype == 7 || gamePassControler.GameOverStype == 4)
		{
			TimeShow.enabled = true;
		}
		else
		{
			TimeShow.enabled = false;
		}
		// A paused game or a running script stops everything below, including countdowns, the
		// minimap and touches.
		if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning)
		{
			return;
		}
		// Level 28 gives both castles 1500 gold once. The script sets variable 4 to 1, and this
		// moves it to 2, which also opens level 28's skills further down.
		if (GUIControler.GameSelectLevel == 28 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 1)
		{
			init.playerCastle.playerGolds += 1500;
			init.enemyCastle.playerGolds += 1500;
			ScriptGlobleDate.Script_LocalSystemVariates[4] = 2;
		}
		// Tutorial steps that need the skill button. The first three also raise its background to
		// depth 101 and are skipped while ShowTeaching is set. Any state not listed hides the
		// button and restores depth 13.
		if (!ShowTeaching && GUIControler.GameSelectLevel == 1 && (ScriptGlobleDate.Script_LocalSystemVariates[0] == 5 || ScriptGlobleDate.Script_LocalSystemVariates[0] == 9))
		{
			SkillButton.active = true;
			SkillButtonBackGround.depth = 101;
		}
		else if (!ShowTeaching && GUIControler.GameSelectLevel == 2 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 13)
		{
			SkillButton.active = true;
			SkillButtonBackGround.depth = 101;
		}
		else if (!ShowTeaching && GUIControler.GameSelectLevel == 2 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 16)
		{
			SkillButton.active = true;
			SkillButtonBackGround.depth = 101;
		}
		else if (GUIControler.GameSelectLevel == 6 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 8 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 9 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 1)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 14 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 3)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 18 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 21 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 21 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 4)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 22 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
		{
			SkillButton.active = true;
		}
		else if (GUIControler.GameSelectLevel == 28 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 2)
		{
			SkillButton.active = true;
		}
		else if (SkillButton != null)
		{
			SkillButton.active = false;
			SkillButtonBackGround.depth = 13;
		}
		// At level 18, slot 0, which holds skill 0 for every force, stays switched off while
		// script variable 4 is 0.
		if (GUIControler.GameSelectLevel == 18 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0)
		{
			skilltarget[0].SetActiveRecursively(false);
		}
		// Level gates: while the script is before the named step, the skill is forced to 0, and
		// once past it a 0 is raised to 1. States 2 and 3 are left alone, so a skill already
		// counting down or ready is not reset. For example, level 2 holds skill 6 at 0 while
		// variable 4 is 0.
		if (GUIControler.GameSelectLevel == 2)
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[4] == 0)
			{
				skillunlock[6] = 0;
			}
			else if (skillunlock[6] == 0)
			{
				skillunlock[6] = 1;
			}
		}
		if (GUIControler.GameSelectLevel == 6)
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[4] == 0)
			{
				skillunlock[4] = 0;
			}
			else if (skillunlock[4] == 0)
			{
				skillunlock[4] = 1;
			}
		}
		if (GUIControler.GameSelectLevel == 8)
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[4] == 0)
			{
				skillunlock[5] = 0;
			}
			else if (skillunlock[5] == 0)
			{
				skillunlock[5] = 1;
			}
		}
		// Level 14 tests <= 1, so variable 4 must reach 2 before skill 5 opens.
		if (GUIControler.GameSelectLevel == 14)
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[4] <= 1)
			{
				skillunlock[5] = 0;
			}
			else if (skillunlock[5] == 0)
			{
				skillunlock[5] = 1;
			}
		}
		// Level 21 opens skills 2 and 3 together at step 2, testing only skill 2, and opens skill
		// 4 at step 4.
		if (GUIControler.GameSelectLevel == 21)
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[0] < 2)
			{
				skillunlock[2] = 0;
				skillunlock[3] = 0;
			}
			else if (skillunlock[2] == 0)
			{
				skillunlock[2] = 1;
				skillunlock[3] = 1;
			}
			if (ScriptGlobleDate.Script_LocalSystemVariates[0] < 4)
			{
				skillunlock[4] = 0;
			}
			else if (skillunlock[4] == 0)
			{
				skillunlock[4] = 1;
			}
		}
		if (GUIControler.GameSelectLevel == 22)
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[0] < 2)
			{
				skillunlock[10] = 0;
			}
			else if (skillunlock[10] == 0)
			{
				skillunlock[10] = 1;
			}
		}
		// Level 28 opens six skills together once variable 4 reaches 2, testing only skill 4 to
		// decide whether the group still needs raising.
		if (GUIControler.GameSelectLevel == 28)
		{
			if (ScriptGlobleDate.Script_LocalSystemVariates[4] < 2)
			{
				skillunlock[4] = 0;
				skillunlock[6] = 0;
				skillunlock[7] = 0;
				skillunlock[8] = 0;
				skillunlock[10] = 0;
				skillunlock[11] = 0;
			}
			else if (skillunlock[4] == 0)
			{
				skillunlock[4] = 1;
				skillunlock[6] = 1;
				skillunlock[7] = 1;
				skillunlock[8] = 1;
				skillunlock[10] = 1;
				skillunlock[11] = 1;
			}
		}
		// Labels are rewritten on every unpaused frame from the player's castle.
		GoldsNum.text = playercastle.playerGolds.ToString();
		MpNum.text = playercastle.playerMp.ToString();
		// Pass type 1 takes precedence over lose type 4. Both show a parameter in seconds as
		// minutes and seconds; for example, 125.7 truncates to 125, giving minutes 2 and seconds
		// 5, each passed to CTools.getNumString with width 2.
		if (gamePassControler.GamePassStype == 1)
		{
			int totalSeconds = (int)gamePassControler.GamePassParameter;
			int minutes = totalSeconds / 60;
			int seconds = totalSeconds % 60;
			TimeShow.text = CTools.getNumString(minutes.ToString(), 2) + ":" + CTools.getNumString(seconds.ToString(), 2);
		}
		else if (gamePassControler.GameOverStype == 4)
		{
			int overTotalSeconds = (int)gamePassControler.GameOverParameter;
			int overMinutes = overTotalSeconds / 60;
			int overSeconds = overTotalSeconds % 60;
			TimeShow.text = CTools.getNumString(overMinutes.ToString(), 2) + ":" + CTools.getNumString(overSeconds.ToString(), 2);
		}
		else if (gamePassControler.GamePassStype == 2)
		{
			TimeShow.text = "必要コイン数:" + gamePassControler.GamePassParameter;
		}
		else if (gamePassControler.GamePassStype == 3)
		{
			TimeShow.text = "必要な法力値：" + gamePassControler.GamePassParameter;
		}
		else if (gamePassControler.GamePassStype == 4)
		{
			TimeShow.text = "必要コイン数：" + gamePassControler.GamePassParameter;
		}
		else if (gamePassControler.GamePassStype == 5)
		{
			// Types 5 and 7 show what is left: the target minus kills, or the target minus trapped
			// enemies. For example, a target of 20 with 7 kills shows 13.
			TimeShow.text = "必要コイン数：" + (gamePassControler.GamePassParameter - GameOver.playerkill);
		}
		else if (gamePassControler.GamePassStype == 7)
		{
			TimeShow.text = "敵をつかむために必要な数：" + (gamePassControler.GamePassParameter - GameOver.PlayerTrapEnemyNum);
		}
		TimeControl();
		mapControl();
		// mapTimes is 0 right after mapControl's refresh pass. While the map is closed it keeps
		// its last value, so markers then refresh every frame or not at all, depending on where
		// the count stopped.
		if (mapTimes == 0)
		{
			// Tower placement relights the markers on visible tower bases without a built tower,
			// so bases freed since arming become targets.
			if (IsShowHurtObjectID == 3)
			{
				foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Tower"))
				{
					TowerBaseControler component = gameObject.GetComponent<TowerBaseControler>();
					if (gameObject.renderer.enabled && component.TowerObject == null && component.hurtObject != null)
					{
						component.hurtObject.active = true;
					}
				}
			}
			if (IsShowHurtObjectID != -1)
			{
				// Light's icon is forced to 1 here because ButtonClick sets IconID only when some
				// unit matched at the moment of arming.
				if (GameManager.PlayerSelectForce == 0 && SkillType == SKILL_LIGHT)
				{
					IconID = 1;
				}
				// For ID 3 this reaches ShowHurtObject's general branch, which shows markers only
				// on units whose froceID is 3 and hides all the rest.
				ShowHurtObject(IsShowHurtObjectID);
			}
		}
		touchMap();
	}

	/// <summary>
	/// A touch that begins moves the camera through the minimap at once; it casts a skill only if
	/// it ends with no touch having moved in between. Touches are ignored while paused, during
	/// scripts and while a tutorial step waits.
	/// </summary>
	private void touchMap()
	{
		if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || IsInTeaching)
		{
			return;
		}
		// Reads Input.touches only; mouse input is not handled here.
		Touch[] touches = Input.touches;
		foreach (Touch touch in touches)
		{
			switch (touch.phase)
			{
			case TouchPhase.Began:
				// Any positive value works, since only > 0 is tested when the touch ends.
				MouseTouchTimes = 10f;
				ScreenControl(touch.position);
				break;
			case TouchPhase.Moved:
				MouseTouchTimes = 0f;
				break;
			case TouchPhase.Ended:
				// Still set at Ended means no touch moved since the last one began.
				if (MouseTouchTimes > 0f)
				{
					SkillControl(touch.position);
				}
				MouseTouchTimes = 0f;
				break;
			}
		}
	}

	/// <summary>
	/// Snaps an x onto the path. The first segment whose x range contains Pox gives a y equal to
	/// the mean of its two end points' y (not an interpolation) and a z of 1, and it records the
	/// segment's end index in movepathid. Points left or right of the path clamp to its end points
	/// without touching movepathid, and an x that fits no segment returns the zero vector. Poy is
	/// not read. For example, with points (0,100) and (500,300), Pox 200 gives (200, 200, 1) and
	/// movepathid 1.
	/// </summary>
	private Vector3 getPath(float Pox, float Poy)
	{
		for (int i = 1; i < path.Length; i++)
		{
			float startX = path[i - 1].x;
			float endX = path[i].x;
			float startY = path[i - 1].y;
			float endY = path[i].y;
			if (Pox >= startX && Pox <= endX)
			{
				movepathid = i;
				return new Vector3(Pox, (startY + endY) / 2f, 1f);
			}
		}
		if (Pox <= path[0].x)
		{
			return new Vector3(path[0].x, path[0].y, 1f);
		}
		if (Pox >= path[path.Length - 1].x)
		{
			return new Vector3(path[path.Length - 1].x, path[path.Length - 1].y, 1f);
		}
		return new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// Places a consumable armed through GameRunSkill.isShowSkill 1 to 4: stone, fire, ice disc and
	/// fire disc. Each branch refuses a touch past the fog edge and leaves the item armed.
	/// Otherwise it spends one of the stored count, reports and saves it, counts a used good,
	/// spawns the effect on the path and sets isShowSkill to the negative of its value. Because of
	/// that negative value the later branches are skipped, so one tap uses at most one item.
	/// </summary>
	private void ProduceC(Vector3 TouchPosition)
	{
		if (GameRunSkill.isShowSkill == 1)
		{
			Vector3 vector = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			// Fog edge: after an advance, MapMiwuStartPosition + MapMiwuPosition equals the
			// frontmost own unit's x plus 300, so items land no more than 300 past the front.
			if (vector.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject = null;
			gameObject = (UnityEngine.Object.Instantiate(init.C[initGame.C_Stone]) as GameObject);
			// getPath keeps movepathid unchanged when it clamps, so it is zeroed first.
			movepathid = 0;
			GlobalGameDate.StoneCount--;
			MiPayControler.UMUse(new string[] { "Item1", "1", GameShopControler.Price[0].ToString() });
			GlobalGameDate.SaveGameDate(string.Empty);
			GameOver.UseGoods++;
			gameObject.transform.position = getPath(vector.x, vector.y);
			gameObject.transform.parent = init.GameParentPanel;
			PlayerSkillAI component = gameObject.GetComponent<PlayerSkillAI>();
			component.SkillIndex = 5;
			if (component.ElvesCallObject != null)
			{
				// Spawns the stone's unit at the path point. A touch up to 250 units below the
				// path moves the unit down to the touch's y, while a touch above the path or
				// further below keeps the path's y. For example, path y 200 and touch y 100 give
				// 100, while touch y -100 leaves 200.
				GameObject gameObject2 = UnityEngine.Object.Instantiate(component.ElvesCallObject, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
				if (vector.y < gameObject.transform.position.y && vector.y >= gameObject.transform.position.y - 250f)
				{
					gameObject2.transform.position = CTools.getVector3(gameObject2.transform.position.x, vector.y, gameObject2.transform.position.z);
				}
				EnemyAI component2 = gameObject2.GetComponent<EnemyAI>();
				// The unit starts from the segment getPath found, with its own path setup skipped
				// and dir set to 1, and then receives the three path ids via changepath.
				component2.movepoint = movepathid;
				component2.IsInitPath = false;
				component2.dir = 1;
				setpath[0] = init.selectpath;
				setpath[1] = init.startpath;
				setpath[2] = init.endpath;
				gameObject2.SendMessage("changepath", setpath);
				// Task progress: CurTaskID is 1-based. If the current task is TaskID6 and not yet
				// done (state 0), the shared count rises, is capped at that task's ShowTaskCount
				// and marks the task done on reaching it, and is then saved. For example, with a
				// target of 3 and a count of 2, this use makes it 3 and sets state 1.
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
					Debug.Log("CurTaskCount:" + GameTaskControler.CurTaskCount);
				}
				// Same progress step for TaskID9. Both checks read the same current task entry, so
				// at most one applies unless the two ids are equal.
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
			}
			GameRunSkill.isShowSkill = -1;
		}
		if (GameRunSkill.isShowSkill == 2)
		{
			Vector3 vector2 = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			if (vector2.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject3 = null;
			GlobalGameDate.FireCount--;
			MiPayControler.UMUse(new string[] { "Item2", "1", GameShopControler.Price[1].ToString() });
			GlobalGameDate.SaveGameDate(string.Empty);
			GameOver.UseGoods++;
			// The fire item also moves GameManager.isUseSkill: 1 becomes 3, 2 becomes -1, and
			// other values stay.
			if (GameManager.isUseSkill == 1)
			{
				GameManager.isUseSkill = 3;
			}
			else if (GameManager.isUseSkill == 2)
			{
				GameManager.isUseSkill = -1;
			}
			if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
			{
				GameTaskControler.CurTaskCount++;
				if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
				{
					GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
					GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
				}
				GameTaskControler.SaveTaskCount();
			}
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
			// Fire uses init.C[C_Skill] with SkillIndex 10 and, unlike the stone, is not
			// reparented.
			gameObject3 = (UnityEngine.Object.Instantiate(init.C[initGame.C_Skill]) as GameObject);
			gameObject3.transform.position = getPath(vector2.x, vector2.y);
			PlayerSkillAI component3 = gameObject3.GetComponent<PlayerSkillAI>();
			component3.SkillIndex = 10;
			GameRunSkill.isShowSkill = -2;
		}
		if (GameRunSkill.isShowSkill == 3)
		{
			Vector3 vector3 = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			if (vector3.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject4 = null;
			GlobalGameDate.IceDiskCount--;
			MiPayControler.UMUse(new string[] { "Item5", "1", GameShopControler.Price[4].ToString() });
			GlobalGameDate.SaveGameDate(string.Empty);
			GameOver.UseGoods++;
			// The ice disc uses gui.SkillObject[0] with SkillIndex 11; the fire disc below uses
			// SkillObject[1] with SkillIndex 12.
			gameObject4 = (UnityEngine.Object.Instantiate(gui.SkillObject[0]) as GameObject);
			gameObject4.transform.position = getPath(vector3.x, vector3.y);
			if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
			{
				GameTaskControler.CurTaskCount++;
				if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
				{
					GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
					GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
				}
				GameTaskControler.SaveTaskCount();
			}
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
			PlayerSkillAI component4 = gameObject4.GetComponent<PlayerSkillAI>();
			component4.SkillIndex = 11;
			GameRunSkill.isShowSkill = -3;
		}
		if (GameRunSkill.isShowSkill == 4)
		{
			Vector3 vector4 = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			if (vector4.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject5 = null;
			GlobalGameDate.FireDiskCount--;
			MiPayControler.UMUse(new string[] { "Item6", "1", GameShopControler.Price[5].ToString() });
			GlobalGameDate.SaveGameDate(string.Empty);
			GameOver.UseGoods++;
			if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
			{
				GameTaskControler.CurTaskCount++;
				if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
				{
					GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
					GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
				}
				GameTaskControler.SaveTaskCount();
			}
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
			gameObject5 = (UnityEngine.Object.Instantiate(gui.SkillObject[1]) as GameObject);
			gameObject5.transform.position = getPath(vector4.x, vector4.y);
			PlayerSkillAI component5 = gameObject5.GetComponent<PlayerSkillAI>();
			component5.SkillIndex = 12;
			GameRunSkill.isShowSkill = -4;
		}
	}

	/// <summary>
	/// Resolves the armed human skill against a tap in the world. Towers need a hit on a base whose
	/// marker is on, snow lands on the path at the tap's x, and light and flash need a hit on a
	/// unit with an active marker. Each success charges the price, starts the button's cooldown,
	/// resets its foreground and disarms; a tap with no valid target returns with the skill still
	/// armed.
	/// </summary>
	private void HumanSkillControl(Vector3 TouchPosition)
	{
		if (SkillType == 0)
		{
			return;
		}
		Ray ray = Camera.mainCamera.ScreenPointToRay(TouchPosition);
		// RaycastAll returns every collider on the ray, so overlapping units and bases are all
		// candidates.
		RaycastHit[] array = Physics.RaycastAll(ray);
		if (SkillType == SKILL_HumanTower)
		{
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					// A base qualifies only while its marker is on, and markers are lit only on
					// visible bases with no built tower.
					if (!(array[i].collider.gameObject.tag == "Tower") || !array[i].collider.gameObject.GetComponent<TowerBaseControler>().hurtObject.active)
					{
						continue;
					}
					GameObject gameObject = null;
					UISkillCooling component = skilltarget[Human[SkillType]].GetComponent<UISkillCooling>();
					gameObject = (UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanTower]) as GameObject);
					gameObject.transform.parent = init.GameParentPanel;
					// The tower takes the base's x and y, with z lowered by 1.
					gameObject.transform.position = CTools.getVector3(array[i].collider.gameObject.transform.position.x, array[i].collider.gameObject.transform.position.y, array[i].collider.gameObject.transform.position.z - 1f);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
					// Recording the tower keeps this base from being offered again, since markers
					// are lit only where TowerObject is null.
					array[i].collider.gameObject.GetComponent<TowerBaseControler>().TowerObject = gameObject;
					// Level 7 script: the check for 2 runs before the check for 1, so a value of 1
					// only moves to 2 on this placement and needs a second placement to reach 3.
					if (GUIControler.GameSelectLevel == 7 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
					{
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 3;
					}
					if (GUIControler.GameSelectLevel == 7 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 1)
					{
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 2;
					}
					// Clears every tower marker once one tower is built.
					foreach (GameObject gameObject2 in GameObject.FindGameObjectsWithTag("Tower"))
					{
						TowerBaseControler component2 = gameObject2.GetComponent<TowerBaseControler>();
						if (gameObject2.renderer.enabled && component2.hurtObject != null)
						{
							component2.hurtObject.active = false;
						}
					}
					// Sets the button's Foreground to full fill with sprite uiskillun; ClearSkill
					// uses fill 0 instead.
					foreach (UISprite uISprite in skilltarget[Human[SkillType]].GetComponentsInChildren<UISprite>())
					{
						if (uISprite.gameObject.name == "Foreground")
						{
							uISprite.fillAmount = 1f;
							uISprite.spriteName = "uiskillun";
						}
					}
					SkillType = 0;
					IsShowHurtObjectID = -1;
					return;
				}
			}
			return;
		}
		// Snow is refused past the fog edge and otherwise lands on the path at the tap's x, paid
		// in mana.
		if (SkillType == SKILL_SNOW)
		{
			Vector3 vector = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			if (vector.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject3 = null;
			UISkillCooling component3 = skilltarget[Human[SkillType]].GetComponent<UISkillCooling>();
			gameObject3 = (UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanSkillSnow]) as GameObject);
			gameObject3.transform.position = getPath(vector.x, vector.y);
			playercastle.playerMp -= skillMakePrice[component3.skillindex];
			PlayerSkillAI component4 = gameObject3.GetComponent<PlayerSkillAI>();
			component4.SkillIndex = 2;
			component3.AnimationMoney.setPressState(skillMakePrice[component3.skillindex].ToString());
			component3.now_time = max_maketime[component3.skillindex];
			if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
			{
				GameTaskControler.CurTaskCount++;
				if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
				{
					GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
					GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
				}
				GameTaskControler.SaveTaskCount();
			}
			foreach (UISprite uISprite2 in skilltarget[Human[SkillType]].GetComponentsInChildren<UISprite>())
			{
				if (uISprite2.gameObject.name == "Foreground")
				{
					uISprite2.fillAmount = 1f;
					uISprite2.spriteName = "uiskillun";
				}
			}
			SkillType = 0;
			return;
		}
		// Among hit units with an active marker, excluding EnemyID 7, this picks the lowest curHp,
		// and ties keep the earlier entry in the hit array. For example, hits at 80, 40 and 40 hp
		// pick the first unit at 40.
		EnemyAI enemyAI = null;
		if (array != null)
		{
			for (int k = 0; k < array.Length; k++)
			{
				EnemyAI component5 = array[k].collider.gameObject.GetComponent<EnemyAI>();
				if (component5 == null || component5.EnemyID == 7)
				{
					continue;
				}
				if (component5 != null && component5.hurtObject[0] != null && component5.hurtObject[0].active)
				{
					if (enemyAI == null)
					{
						enemyAI = component5;
					}
					else if (enemyAI.curHp > component5.curHp)
					{
						enemyAI = component5;
					}
				}
			}
		}
		// Disarms only when a unit was found; a miss keeps the skill armed and its markers lit.
		if (enemyAI != null)
		{
			GameObject gameObject4 = null;
			UISkillCooling component6 = skilltarget[Human[SkillType]].GetComponent<UISkillCooling>();
			// Flash targets enemies, whose markers are lit with froceID 1, and hides the enemy
			// markers once cast.
			if (SkillType == SKILL_FLASH)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanSkillFlash]) as GameObject);
				gameObject4.transform.position = enemyAI.gameObject.transform.position;
				playercastle.playerMp -= skillMakePrice[component6.skillindex];
				PlayerSkillAI component7 = gameObject4.GetComponent<PlayerSkillAI>();
				component7.AttackTarget = enemyAI.gameObject;
				component7.SkillIndex = 1;
				component6.AnimationMoney.setPressState(skillMakePrice[component6.skillindex].ToString());
				component6.now_time = max_maketime[component6.skillindex];
				IsShowHurtObjectID = -1;
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				foreach (GameObject gameObject5 in GameObject.FindGameObjectsWithTag("Player"))
				{
					EnemyAI component8 = gameObject5.GetComponent<EnemyAI>();
					if (component8.froceID == 1 && component8.hurtObject[0] != null)
					{
						component8.hurtObject[0].active = false;
					}
				}
			}
			else if (SkillType == SKILL_LIGHT)
			{
				// Light targets damaged own units; at level 1 it also sets script variable 5 to 4.
				gameObject4 = (UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanSkillLight]) as GameObject);
				gameObject4.transform.position = enemyAI.gameObject.transform.position;
				playercastle.playerMp -= skillMakePrice[component6.skillindex];
				if (GUIControler.GameSelectLevel == 1)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[5] = 4;
				}
				PlayerSkillAI component9 = gameObject4.GetComponent<PlayerSkillAI>();
				component9.AttackTarget = enemyAI.gameObject;
				component9.SkillIndex = 0;
				component6.AnimationMoney.setPressState(skillMakePrice[component6.skillindex].ToString());
				component6.now_time = max_maketime[component6.skillindex];
				IsShowHurtObjectID = -1;
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				foreach (GameObject gameObject6 in GameObject.FindGameObjectsWithTag("Player"))
				{
					EnemyAI component10 = gameObject6.GetComponent<EnemyAI>();
					if (component10.froceID == 0 && component10.hurtObject[0] != null)
					{
						component10.hurtObject[0].active = false;
					}
				}
			}
			foreach (UISprite uISprite3 in skilltarget[Human[SkillType]].GetComponentsInChildren<UISprite>())
			{
				if (uISprite3.gameObject.name == "Foreground")
				{
					uISprite3.fillAmount = 1f;
					uISprite3.spriteName = "uiskillun";
				}
			}
			SkillType = 0;
		}
	}

	/// <summary>
	/// Same flow as the human version, with elves prefabs. Tower, arrows and call work on a base or
	/// on the path, while copy and invincible need a marked unit. Copy charges half the target's
	/// maxHp instead of the listed price.
	/// </summary>
	private void ElvesSkillControl(Vector3 TouchPosition)
	{
		if (SkillType == 0)
		{
			return;
		}
		Ray ray = Camera.mainCamera.ScreenPointToRay(TouchPosition);
		RaycastHit[] array = Physics.RaycastAll(ray);
		if (SkillType == SKILL_ElvesTower)
		{
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					if (!(array[i].collider.gameObject.tag == "Tower") || !array[i].collider.gameObject.GetComponent<TowerBaseControler>().hurtObject.active)
					{
						continue;
					}
					GameObject gameObject = null;
					UISkillCooling component = skilltarget[Elves[SkillType]].GetComponent<UISkillCooling>();
					gameObject = (UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesTower]) as GameObject);
					gameObject.transform.parent = init.GameParentPanel;
					gameObject.transform.position = CTools.getVector3(array[i].collider.gameObject.transform.position.x, array[i].collider.gameObject.transform.position.y, array[i].collider.gameObject.transform.position.z - 1f);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
					component.now_time = max_maketime[component.skillindex];
					array[i].collider.gameObject.GetComponent<TowerBaseControler>().TowerObject = gameObject;
					foreach (GameObject gameObject2 in GameObject.FindGameObjectsWithTag("Tower"))
					{
						TowerBaseControler component2 = gameObject2.GetComponent<TowerBaseControler>();
						if (gameObject2.renderer.enabled && component2.hurtObject != null)
						{
							component2.hurtObject.active = false;
						}
					}
					foreach (UISprite uISprite in skilltarget[Elves[SkillType]].GetComponentsInChildren<UISprite>())
					{
						if (uISprite.gameObject.name == "Foreground")
						{
							uISprite.fillAmount = 1f;
							uISprite.spriteName = "uiskillun";
						}
					}
					SkillType = 0;
					IsShowHurtObjectID = -1;
					return;
				}
			}
			return;
		}
		if (SkillType == SKILL_ARROWS)
		{
			Vector3 vector = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			if (vector.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject3 = null;
			UISkillCooling component3 = skilltarget[Elves[SkillType]].GetComponent<UISkillCooling>();
			gameObject3 = (UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesSkillArrows]) as GameObject);
			gameObject3.transform.position = getPath(vector.x, vector.y);
			playercastle.playerMp -= skillMakePrice[component3.skillindex];
			component3.AnimationMoney.setPressState(skillMakePrice[component3.skillindex].ToString());
			PlayerSkillAI component4 = gameObject3.GetComponent<PlayerSkillAI>();
			component4.SkillIndex = 6;
			component3.now_time = max_maketime[component3.skillindex];
			if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
			{
				GameTaskControler.CurTaskCount++;
				if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
				{
					GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
					GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
				}
				GameTaskControler.SaveTaskCount();
			}
			foreach (UISprite uISprite2 in skilltarget[Elves[SkillType]].GetComponentsInChildren<UISprite>())
			{
				if (uISprite2.gameObject.name == "Foreground")
				{
					uISprite2.fillAmount = 1f;
					uISprite2.spriteName = "uiskillun";
				}
			}
			SkillType = 0;
			return;
		}
		// Call spawns the skill object on the path and, if the object carries ElvesCallObject, a
		// unit that joins the path like the stone item's unit; no task progress is counted here.
		if (SkillType == SKILL_CALL)
		{
			Vector3 vector2 = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			if (vector2.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject4 = null;
			UISkillCooling component5 = skilltarget[Elves[SkillType]].GetComponent<UISkillCooling>();
			gameObject4 = (UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesSkillCall]) as GameObject);
			movepathid = 0;
			gameObject4.transform.position = getPath(vector2.x, vector2.y);
			playercastle.playerMp -= skillMakePrice[component5.skillindex];
			gameObject4.transform.parent = init.GameParentPanel;
			component5.AnimationMoney.setPressState(skillMakePrice[component5.skillindex].ToString());
			PlayerSkillAI component6 = gameObject4.GetComponent<PlayerSkillAI>();
			component6.SkillIndex = 5;
			if (component6.ElvesCallObject != null)
			{
				GameObject gameObject5 = UnityEngine.Object.Instantiate(component6.ElvesCallObject, gameObject4.transform.position, gameObject4.transform.rotation) as GameObject;
				// Same 250-unit rule as the stone: a tap slightly below the path sets the unit's y
				// to the tap's y.
				if (vector2.y < gameObject4.transform.position.y && vector2.y >= gameObject4.transform.position.y - 250f)
				{
					gameObject5.transform.position = CTools.getVector3(gameObject5.transform.position.x, vector2.y, gameObject5.transform.position.z);
				}
				EnemyAI component7 = gameObject5.GetComponent<EnemyAI>();
				component7.movepoint = movepathid;
				component7.IsInitPath = false;
				component7.dir = 1;
				setpath[0] = init.selectpath;
				setpath[1] = init.startpath;
				setpath[2] = init.endpath;
				gameObject5.SendMessage("changepath", setpath);
			}
			component5.now_time = max_maketime[component5.skillindex];
			foreach (UISprite uISprite3 in skilltarget[Elves[SkillType]].GetComponentsInChildren<UISprite>())
			{
				if (uISprite3.gameObject.name == "Foreground")
				{
					uISprite3.fillAmount = 1f;
					uISprite3.spriteName = "uiskillun";
				}
			}
			SkillType = 0;
			return;
		}
		EnemyAI enemyAI = null;
		if (array != null)
		{
			for (int k = 0; k < array.Length; k++)
			{
				EnemyAI component8 = array[k].collider.gameObject.GetComponent<EnemyAI>();
				if (component8 == null || component8.EnemyID == 7)
				{
					continue;
				}
				if (component8 != null && component8.hurtObject[0] != null && component8.hurtObject[0].active)
				{
					if (enemyAI == null)
					{
						enemyAI = component8;
					}
					else if (enemyAI.curHp > component8.curHp)
					{
						enemyAI = component8;
					}
				}
			}
		}
		if (enemyAI != null)
		{
			GameObject gameObject6 = null;
			UISkillCooling component9 = skilltarget[Elves[SkillType]].GetComponent<UISkillCooling>();
			if (SkillType == SKILL_COPY)
			{
				gameObject6 = (UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesSkillCopy]) as GameObject);
				gameObject6.transform.position = enemyAI.gameObject.transform.position;
				// Integer half of maxHp, so 150 gives 75 and 75 gives 37. The same half is tested
				// when markers are lit, so a marked unit is affordable at the time its marker was
				// lit.
				playercastle.playerMp -= enemyAI.maxHp / 2;
				gameObject6.transform.parent = init.GameParentPanel;
				component9.AnimationMoney.setPressState((enemyAI.maxHp / 2).ToString());
				PlayerSkillAI component10 = gameObject6.GetComponent<PlayerSkillAI>();
				component10.AttackTarget = enemyAI.gameObject;
				component10.SkillIndex = 4;
				component9.now_time = max_maketime[component9.skillindex];
				IsShowHurtObjectID = -1;
				// Copy counts toward TaskID5 as well as TaskID6.
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID5 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID5])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID5];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				foreach (GameObject gameObject7 in GameObject.FindGameObjectsWithTag("Player"))
				{
					EnemyAI component11 = gameObject7.GetComponent<EnemyAI>();
					if (component11.froceID == 0 && component11.hurtObject[0] != null)
					{
						component11.hurtObject[0].active = false;
					}
				}
			}
			else if (SkillType == SKILL_INVINCIBLE)
			{
				// Invincible targets own live units (marker set 0) and then hides the own-unit
				// markers.
				gameObject6 = (UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesSkillInvincible]) as GameObject);
				gameObject6.transform.position = enemyAI.gameObject.transform.position;
				playercastle.playerMp -= skillMakePrice[component9.skillindex];
				component9.AnimationMoney.setPressState(skillMakePrice[component9.skillindex].ToString());
				PlayerSkillAI component12 = gameObject6.GetComponent<PlayerSkillAI>();
				component12.AttackTarget = enemyAI.gameObject;
				component12.SkillIndex = 3;
				component9.now_time = max_maketime[component9.skillindex];
				IsShowHurtObjectID = -1;
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				foreach (GameObject gameObject8 in GameObject.FindGameObjectsWithTag("Player"))
				{
					EnemyAI component13 = gameObject8.GetComponent<EnemyAI>();
					if (component13.froceID == 0 && component13.hurtObject[0] != null)
					{
						component13.hurtObject[0].active = false;
					}
				}
			}
			foreach (UISprite uISprite4 in skilltarget[Elves[SkillType]].GetComponentsInChildren<UISprite>())
			{
				if (uISprite4.gameObject.name == "Foreground")
				{
					uISprite4.fillAmount = 1f;
					uISprite4.spriteName = "uiskillun";
				}
			}
			SkillType = 0;
		}
	}

	/// <summary>
	/// Orc version: the tower and bomb work on place, trap turns a marked enemy into a unit of
	/// force 0, and sacrifice casts on a marked own unit.
	/// </summary>
	private void OrcsSkillControl(Vector3 TouchPosition)
	{
		if (SkillType == 0)
		{
			return;
		}
		Ray ray = Camera.mainCamera.ScreenPointToRay(TouchPosition);
		RaycastHit[] array = Physics.RaycastAll(ray);
		if (SkillType == SKILL_OrcsTower)
		{
			if (array != null)
			{
				for (int i = 0; i < array.Length; i++)
				{
					if (!(array[i].collider.gameObject.tag == "Tower") || !array[i].collider.gameObject.GetComponent<TowerBaseControler>().hurtObject.active)
					{
						continue;
					}
					GameObject gameObject = null;
					UISkillCooling component = skilltarget[Orcs[SkillType]].GetComponent<UISkillCooling>();
					gameObject = (UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsTower]) as GameObject);
					gameObject.transform.parent = init.GameParentPanel;
					gameObject.transform.position = CTools.getVector3(array[i].collider.gameObject.transform.position.x, array[i].collider.gameObject.transform.position.y, array[i].collider.gameObject.transform.position.z - 1f);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
					component.now_time = max_maketime[component.skillindex];
					array[i].collider.gameObject.GetComponent<TowerBaseControler>().TowerObject = gameObject;
					foreach (GameObject gameObject2 in GameObject.FindGameObjectsWithTag("Tower"))
					{
						TowerBaseControler component2 = gameObject2.GetComponent<TowerBaseControler>();
						if (gameObject2.renderer.enabled && component2.hurtObject != null)
						{
							component2.hurtObject.active = false;
						}
					}
					foreach (UISprite uISprite in skilltarget[Orcs[SkillType]].GetComponentsInChildren<UISprite>())
					{
						if (uISprite.gameObject.name == "Foreground")
						{
							uISprite.fillAmount = 1f;
							uISprite.spriteName = "uiskillun";
						}
					}
					SkillType = 0;
					IsShowHurtObjectID = -1;
					return;
				}
			}
			return;
		}
		if (SkillType == SKILL_BOMB)
		{
			Vector3 vector = Camera.mainCamera.ScreenToWorldPoint(TouchPosition);
			if (vector.x > MapMiwuStartPosition + MapMiwuPosition)
			{
				return;
			}
			GameObject gameObject3 = null;
			UISkillCooling component3 = skilltarget[Orcs[SkillType]].GetComponent<UISkillCooling>();
			gameObject3 = (UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsSkillPoisonbomb]) as GameObject);
			gameObject3.transform.position = getPath(vector.x, vector.y);
			// The bomb also snaps down to the tap's y when the tap is within 250 units below the
			// path point.
			if (vector.y < gameObject3.transform.position.y && vector.y >= gameObject3.transform.position.y - 250f)
			{
				gameObject3.transform.position = CTools.getVector3(gameObject3.transform.position.x, vector.y, gameObject3.transform.position.z);
			}
			playercastle.playerMp -= skillMakePrice[component3.skillindex];
			component3.AnimationMoney.setPressState(skillMakePrice[component3.skillindex].ToString());
			PlayerSkillAI component4 = gameObject3.GetComponent<PlayerSkillAI>();
			component4.SkillIndex = 9;
			component3.now_time = max_maketime[component3.skillindex];
			// Level 11 script step 2 moves to 3 on the first bomb.
			if (GUIControler.GameSelectLevel == 11 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
			{
				ScriptGlobleDate.Script_LocalSystemVariates[0] = 3;
			}
			if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
			{
				GameTaskControler.CurTaskCount++;
				if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
				{
					GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
					GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
				}
				GameTaskControler.SaveTaskCount();
			}
			foreach (UISprite uISprite2 in skilltarget[Orcs[SkillType]].GetComponentsInChildren<UISprite>())
			{
				if (uISprite2.gameObject.name == "Foreground")
				{
					uISprite2.fillAmount = 1f;
					uISprite2.spriteName = "uiskillun";
				}
			}
			SkillType = 0;
			return;
		}
		EnemyAI enemyAI = null;
		if (array != null)
		{
			for (int k = 0; k < array.Length; k++)
			{
				EnemyAI component5 = array[k].collider.gameObject.GetComponent<EnemyAI>();
				if (component5 == null || component5.EnemyID == 7)
				{
					continue;
				}
				if (component5 != null && component5.hurtObject[0] != null && component5.hurtObject[0].active)
				{
					if (enemyAI == null)
					{
						enemyAI = component5;
					}
					else if (enemyAI.curHp > component5.curHp)
					{
						enemyAI = component5;
					}
				}
			}
		}
		if (enemyAI != null)
		{
			GameObject gameObject4 = null;
			UISkillCooling component6 = skilltarget[Orcs[SkillType]].GetComponent<UISkillCooling>();
			if (SkillType == SKILL_TRAP)
			{
				// Trap spawns no prefab. It switches on the target's hurtObject[5], calls
				// sethurt(6, 0f) on the target, and makes the EnemyAI on that child appear with
				// froceID 0 and dir 1.
				enemyAI.hurtObject[5].SetActiveRecursively(true);
				playercastle.playerMp -= skillMakePrice[component6.skillindex];
				enemyAI.sethurt(6, 0f);
				component6.AnimationMoney.setPressState(skillMakePrice[component6.skillindex].ToString());
				EnemyAI component7 = enemyAI.hurtObject[5].GetComponent<EnemyAI>();
				component7.setappear();
				component7.froceID = 0;
				component7.dir = 1;
				component6.now_time = max_maketime[component6.skillindex];
				IsShowHurtObjectID = -1;
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				foreach (GameObject gameObject5 in GameObject.FindGameObjectsWithTag("Player"))
				{
					EnemyAI component8 = gameObject5.GetComponent<EnemyAI>();
					if (component8.froceID == 1 && component8.hurtObject[0] != null)
					{
						component8.hurtObject[0].active = false;
					}
				}
			}
			else if (SkillType == SKILL_SACRIFICE)
			{
				gameObject4 = (UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsSkillSacrifice]) as GameObject);
				gameObject4.transform.position = enemyAI.gameObject.transform.position;
				playercastle.playerMp -= skillMakePrice[component6.skillindex];
				component6.AnimationMoney.setPressState(skillMakePrice[component6.skillindex].ToString());
				PlayerSkillAI component9 = gameObject4.GetComponent<PlayerSkillAI>();
				component9.AttackTarget = enemyAI.gameObject;
				component9.SkillIndex = 7;
				component6.now_time = max_maketime[component6.skillindex];
				IsShowHurtObjectID = -1;
				// Level 12 script step 1 moves to 2 on a sacrifice.
				if (GUIControler.GameSelectLevel == 12 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 1)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 2;
				}
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID6 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID6];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				// Sacrifice also counts toward TaskID8.
				if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID8 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
				{
					GameTaskControler.CurTaskCount++;
					if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID8])
					{
						GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID8];
						GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
					}
					GameTaskControler.SaveTaskCount();
				}
				foreach (GameObject gameObject6 in GameObject.FindGameObjectsWithTag("Player"))
				{
					EnemyAI component10 = gameObject6.GetComponent<EnemyAI>();
					if (component10.froceID == 0 && component10.hurtObject[0] != null)
					{
						component10.hurtObject[0].active = false;
					}
				}
			}
			foreach (UISprite uISprite3 in skilltarget[Orcs[SkillType]].GetComponentsInChildren<UISprite>())
			{
				if (uISprite3.gameObject.name == "Foreground")
				{
					uISprite3.fillAmount = 1f;
					uISprite3.spriteName = "uiskillun";
				}
			}
			SkillType = 0;
		}
	}

	/// <summary>
	/// Drops taps that hit anything on the GUI layer within 100 units of the UI camera, so pressing
	/// a button never casts as well. Otherwise the tap goes to ProduceC and then to the force's
	/// handler, so an armed item and an armed skill can both fire on the same tap.
	/// </summary>
	private void SkillControl(Vector3 TouchPosition)
	{
		Ray ray = UICameraUsed.ScreenPointToRay(TouchPosition);
		// NameToLayer gives the layer number, and shifting 1 by it builds a one-layer mask; for
		// example, layer 8 gives 256.
		LayerMask guiMask = 1 << LayerMask.NameToLayer("GUI");
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo, 100f, guiMask.value))
		{
			return;
		}
		ProduceC(TouchPosition);
		if (GameManager.PlayerSelectForce == 0)
		{
			HumanSkillControl(TouchPosition);
		}
		else if (GameManager.PlayerSelectForce == 2)
		{
			ElvesSkillControl(TouchPosition);
		}
		else if (GameManager.PlayerSelectForce == 1)
		{
			OrcsSkillControl(TouchPosition);
		}
	}

	/// <summary>
	/// Moves the main camera when a touch begins on the object named Child. The hit's x is taken as
	/// a fraction across TouchMap's collider bounds and scaled to the level. With bounds centred at
	/// 0 and 750 wide, a hit at x 0 is 375 / 750 = 0.5 of the way, so the camera goes to mapend.x /
	/// 2.
	/// </summary>
	private void ScreenControl(Vector3 TouchPosition)
	{
		Ray ray = UICameraUsed.ScreenPointToRay(TouchPosition);
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo))
		{
			// Only an object named Child triggers the move, and the mapping uses TouchMap's bounds
			// rather than the hit collider's.
			if (hitInfo.collider.gameObject.name == "Child")
			{
				NowPosition.x = mapend.transform.position.x * (hitInfo.point.x - (TouchMap.collider.bounds.center.x - TouchMap.collider.bounds.size.x / 2f)) / TouchMap.collider.bounds.size.x;
				NowPosition.y = Camera.mainCamera.transform.position.y;
				NowPosition.z = Camera.mainCamera.transform.position.z;
				Camera.mainCamera.transform.position = NowPosition;
				// Clamps the new position to width/2 on the left and mapend.x - width/2 on the
				// right. With width 960 and mapend 3840, the camera stays between 480 and 3360, so
				// the view never shows past either end.
				if (Camera.mainCamera.transform.position.x <= width / 2f)
				{
					NowPosition.x = width / 2f;
					NowPosition.y = Camera.mainCamera.transform.position.y;
					NowPosition.z = Camera.mainCamera.transform.position.z;
					Camera.mainCamera.transform.position = NowPosition;
				}
				else if (Camera.mainCamera.transform.position.x >= mapend.transform.position.x - width / 2f)
				{
					NowPosition.x = mapend.transform.position.x - width / 2f;
					NowPosition.y = Camera.mainCamera.transform.position.y;
					NowPosition.z = Camera.mainCamera.transform.position.z;
					Camera.mainCamera.transform.position = NowPosition;
				}
			}
		}
	}

	/// <summary>
	/// While the game map is open, this does a full pass on every third call: the first two calls
	/// return, and the third resets mapTimes to 0 and runs. The pass places each unit's minimap
	/// icon, tracks the frontmost own unit, advances the fog and then places the gold icons.
	/// </summary>
	private void mapControl()
	{
		if (!GUIControler.IsOpenGameMap)
		{
			return;
		}
		mapTimes++;
		if (mapTimes >= 3)
		{
			mapTimes = 0;
		}
		else
		{
			return;
		}
		// frontX starts at 0, so with no own unit on the map the front is 0.
		float frontX = 0f;
		foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Player"))
		{
			EnemyAI component = gameObject.GetComponent<EnemyAI>();
			// Units off the level and EnemyID 7 are skipped. frontX is updated before the icon
			// check, so an own unit still pushes the fog even if it has no minimap icon.
			if (gameObject.transform.position.x < 0f || gameObject.transform.position.x > mapend.transform.position.x || component.EnemyID == 7)
			{
				continue;
			}
			if (component.froceID == 0 && frontX < gameObject.transform.position.x)
			{
				frontX = gameObject.transform.position.x;
			}
			if (!(component.uimap != null))
			{
				continue;
			}
			UISprite component2 = component.uimap.GetComponent<UISprite>();
			component.uimap.transform.parent = GUIParent;
			// World x maps to the strip as x * 750 / mapend.x - 300. A unit at half of mapend.x
			// lands at 375 - 300 = 75, and the two ends of the level land at -300 and 450.
			component.uimap.transform.localPosition = CTools.getVector3(MapLength * component.transform.position.x / mapend.transform.position.x - MapLeftOffset, 0f, 0f);
			// Castles always show at a fixed size: 28 by 33 for the own castle and 29 by 35 for
			// the enemy's. Other units use 20 by 28, or 18 by 25 for peasants, and show only up to
			// 390 past the fog edge.
			if (component.froceID == 0)
			{
				if (component.EnemyID == 6)
				{
					NowPosition.x = 28f;
					NowPosition.y = 33f;
					NowPosition.z = 1f;
					component.uimap.transform.localScale = NowPosition;
					component2.spriteName = "uimap_playercastle";
				}
				else if (component.EnemyID == 0)
				{
					// A unit more than 390 past the fog edge has its icon sprite turned off rather
					// than moved.
					if (gameObject.transform.position.x <= MapMiwuStartPosition + MapMiwuPosition + 390f)
					{
						component2.enabled = true;
						NowPosition.x = 18f;
						NowPosition.y = 25f;
						NowPosition.z = 1f;
						component.uimap.transform.localScale = NowPosition;
						component2.spriteName = "uimap_peasant";
					}
					else
					{
						component2.enabled = false;
					}
				}
				else if (gameObject.transform.position.x <= MapMiwuStartPosition + MapMiwuPosition + 390f)
				{
					component2.enabled = true;
					NowPosition.x = 20f;
					NowPosition.y = 28f;
					NowPosition.z = 1f;
					component.uimap.transform.localScale = NowPosition;
					component2.spriteName = "uimap_player";
				}
				else
				{
					component2.enabled = false;
				}
			}
			else if (component.EnemyID == 6)
			{
				NowPosition.x = 29f;
				NowPosition.y = 35f;
				NowPosition.z = 1f;
				component.uimap.transform.localScale = NowPosition;
				component2.spriteName = "uimap_enemycastle";
			}
			else if (component.EnemyID == 0)
			{
				if (gameObject.transform.position.x <= MapMiwuStartPosition + MapMiwuPosition + 390f)
				{
					component2.enabled = true;
					NowPosition.x = 18f;
					NowPosition.y = 25f;
					NowPosition.z = 1f;
					component.uimap.transform.localScale = NowPosition;
					component2.spriteName = "uimap_enemypeasant";
				}
				else
				{
					component2.enabled = false;
				}
			}
			else if (gameObject.transform.position.x <= MapMiwuStartPosition + MapMiwuPosition + 390f)
			{
				component2.enabled = true;
				NowPosition.x = 20f;
				NowPosition.y = 28f;
				NowPosition.z = 1f;
				component.uimap.transform.localScale = NowPosition;
				component2.spriteName = "uimap_enemy";
			}
			else
			{
				component2.enabled = false;
			}
		}
		// Fog advance sets the sum to frontX + 300; for example, start 200 and frontX 1000 give
		// MapMiwuPosition 1100 and an edge of 1300. Storing frontX in PreMapMiwuPosition makes any
		// later, smaller front fail the test, so the fog only moves forward.
		if (MapMiwuStartPosition <= frontX + 300f && PreMapMiwuPosition <= frontX)
		{
			MapMiwuPosition = frontX - MapMiwuStartPosition + 300f;
			PreMapMiwuPosition = frontX;
		}
		// Places the fog at z -1.9 for this pass; LateUpdate rewrites it later in the frame.
		MapMiwu.transform.localPosition = CTools.getVector3(MapMiwuStartPosition + MapMiwuPosition, MapMiwu.transform.localPosition.y, -1.9f);
		// Gold icons use the same mapping and fixed scale, and they are never hidden by the fog.
		foreach (GameObject gameObject2 in GameObject.FindGameObjectsWithTag("Gold"))
		{
			GoldAI component3 = gameObject2.GetComponent<GoldAI>();
			if (!(component3.uimap != null))
			{
				continue;
			}
			UISprite component4 = component3.uimap.GetComponent<UISprite>();
			component3.uimap.transform.parent = GUIParent;
			NowPosition.x = MapLength * component3.transform.position.x / mapend.transform.position.x - MapLeftOffset;
			NowPosition.y = 0f;
			NowPosition.z = 0f;
			component3.uimap.transform.localPosition = NowPosition;
			NowPosition.x = 27f;
			NowPosition.y = 28f;
			NowPosition.z = 1f;
			component3.uimap.transform.localScale = NowPosition;
			component4.spriteName = "uimap_gold";
		}
	}

	/// <summary>
	/// Centres the row on x 0 with 90 units between buttons. The first goes at -45 * (count - 1),
	/// so three buttons sit at -90, 0 and 90, all at y 200. Slots are walked in order, so the
	/// display order follows the Human, Elves or Orcs slot table.
	/// </summary>
	public void UpdateSkillButtonPosition()
	{
		int index = 0;
		int startX = 0;
		startX = -45 * (skillbuttonNum - 1);
		for (int i = 0; i < skilltarget.Length; i++)
		{
			if (skilltarget[i] != null)
			{
				skilltarget[i].transform.localPosition = CTools.getVector3(startX + 90 * index, 200f, 0f);
				index++;
			}
		}
	}

	/// <summary>
	/// Activates or deactivates each built button together with all its children.
	/// </summary>
	public void SetSkillButtonEnable(bool enable)
	{
		for (int i = 0; i < skilltarget.Length; i++)
		{
			if (skilltarget[i] != null)
			{
				skilltarget[i].SetActiveRecursively(enable);
			}
		}
	}

	/// <summary>
	/// Shows or hides each built button without deactivating it, through UISkillCooling.setVisible
	/// and the enabled flag of every UISprite and UILabel under it.
	/// </summary>
	public void SetSkillButtonVisible(bool enable)
	{
		for (int i = 0; i < skilltarget.Length; i++)
		{
			if (!(skilltarget[i] != null))
			{
				continue;
			}
			UISkillCooling component = skilltarget[i].GetComponent<UISkillCooling>();
			component.setVisible(enable);
			foreach (UISprite uISprite in skilltarget[i].GetComponentsInChildren<UISprite>())
			{
				uISprite.enabled = enable;
			}
			foreach (UILabel uILabel in skilltarget[i].GetComponentsInChildren<UILabel>())
			{
				uILabel.enabled = enable;
			}
		}
	}

	/// <summary>
	/// Runs the sound gap and the per-index countdowns. When a countdown crosses 0, it is clamped
	/// to 0 and its ok flag is set. The force's ready sound plays if the gap allows, and state 2
	/// becomes 3. Tutorial and level script steps tied to that index advance, and the next index is
	/// raised from 0 to 1.
	/// </summary>
	private void TimeControl()
	{
		if (EffectTime > 0f)
		{
			EffectTime += Time.deltaTime;
			if (EffectTime >= 2f)
			{
				EffectTime = 0f;
			}
		}
		for (int i = 0; i < now_activetime.Length; i++)
		{
			if (now_activetime[i] <= 0f)
			{
				continue;
			}
			// Scaled by EnemyAI.gamespeed; for example, 0.05 left with deltaTime 0.02 at speed 3
			// drops to -0.01 and is then clamped to 0.
			now_activetime[i] -= Time.deltaTime * EnemyAI.gamespeed;
			if (now_activetime[i] <= 0f)
			{
				now_activetime[i] = 0f;
				now_activetimeOk[i] = true;
				// Only the first countdown that ends outside a gap plays a sound, so several
				// ending in the same frame give one sound.
				if (EffectTime == 0f)
				{
					EffectTime = 0.1f;
					switch (GameManager.PlayerSelectForce)
					{
					case 0:
						PlayEffect(HumanEffectSound);
						break;
					case 2:
						PlayEffect(ElvesEffectSound);
						break;
					case 1:
						PlayEffect(OrcesEffectSound);
						break;
					}
				}
				// A skill waiting on its countdown (state 2) moves to 3 here. InitButton builds
				// only state 3, and it runs only in Start.
				if (skillunlock[i] == 2)
				{
					skillunlock[i] = 3;
				}
				// These tutorial hooks run only while ShowTeaching is set.
				if (ShowTeaching)
				{
					// Level 1: index 1 at step 5 ends the step, sets IsInTeaching and moves to
					// step 6; index 2 at step 9 moves to step 10.
					if (GUIControler.GameSelectLevel == 1 && i == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 5)
					{
						ShowTeaching = false;
						IsInTeaching = true;
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 6;
					}
					if (GUIControler.GameSelectLevel == 1 && i == 2 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 9)
					{
						ShowTeaching = false;
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 10;
					}
					// Level 2 step 13 needs both index 1 (+1) and index 3 (+3) to reach 4, since
					// index 3 alone gives only 3. teachingTwo is never reset, so once it is at 4,
					// any later countdown end while ShowTeaching is set also writes step 14.
					if (GUIControler.GameSelectLevel == 2 && i == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 13)
					{
						teachingTwo++;
					}
					if (GUIControler.GameSelectLevel == 2 && i == 3 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 13)
					{
						teachingTwo += 3;
					}
					if (teachingTwo >= 4)
					{
						ShowTeaching = false;
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 14;
					}
					if (GUIControler.GameSelectLevel == 2 && i == 6 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 16)
					{
						ShowTeaching = false;
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 17;
					}
				}
				// Levels 6, 8, 9, 14 and 22 each move variable 0 on by one step when their listed
				// index finishes.
				if (GUIControler.GameSelectLevel == 6 && i == 4 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 3;
				}
				if (GUIControler.GameSelectLevel == 8 && i == 5 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 3;
				}
				if (GUIControler.GameSelectLevel == 9 && i == 8 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 1)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 2;
				}
				if (GUIControler.GameSelectLevel == 14 && i == 5 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 3)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 4;
				}
				// Level 18 reacts to any index ending, not to a specific one.
				if (GUIControler.GameSelectLevel == 18 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 3;
				}
				// Level 21: index 1 ending moves variable 4 from 0 to 1, and indexes 3 and 4 move
				// variable 0 from 2 to 3 and from 4 to 5.
				if (GUIControler.GameSelectLevel == 21 && i == 1 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 0)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[4] = 1;
				}
				if (GUIControler.GameSelectLevel == 21 && i == 3 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 3;
				}
				if (GUIControler.GameSelectLevel == 21 && i == 4 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 4)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 5;
				}
				if (GUIControler.GameSelectLevel == 22 && i == 10 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 2)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[0] = 3;
				}
				// Level 28 moves variable 4 from 2 to 3 on any countdown end, which also stops
				// Update's level 28 branch from showing SkillButton.
				if (GUIControler.GameSelectLevel == 28 && ScriptGlobleDate.Script_LocalSystemVariates[4] == 2)
				{
					ScriptGlobleDate.Script_LocalSystemVariates[4] = 3;
				}
				// Unlocks the next index in turn; for example, index 3 finishing raises index 4
				// from 0 to 1. The last index has no successor.
				if (i + 1 < now_activetime.Length && skillunlock[i + 1] == 0)
				{
					skillunlock[i + 1] = 1;
				}
			}
		}
	}

	/// <summary>
	/// Plays the clip once through this object's AudioSource, and only when the game's effect
	/// switch is on.
	/// </summary>
	private void PlayEffect(AudioClip NowEffectSound)
	{
		if (GameMusicAudioContronler.isEffectOn)
		{
			SoundEffect.audio.PlayOneShot(NowEffectSound);
		}
	}

	/// <summary>
	/// Refreshes the marker (hurtObject[0]) of every unit tagged Player for the armed skill,
	/// turning it on with the current IconID when the unit qualifies and off otherwise. Set 4 needs
	/// an own, visible, live unit the player can pay half its maxHp for, and peasants only while
	/// fewer than 10 exist. Set 2 needs a damaged own unit, set 5 an enemy not already trapped, and
	/// any other value a froceID equal to it.
	/// </summary>
	private void ShowHurtObject(int forceid)
	{
		foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Player"))
		{
			EnemyAI component = gameObject.GetComponent<EnemyAI>();
			if (forceid == 4)
			{
				// For example, with 60 mana, a unit of maxHp 100 (cost 50) qualifies and one of
				// maxHp 130 (cost 65) does not.
				if (component.froceID == 0 && gameObject.renderer.enabled && component.curHp > 0 && playercastle.playerMp >= component.maxHp / 2)
				{
					if (component.EnemyID == 0)
					{
						if (init.PlayerpeasantNum < 10)
						{
							if (component.hurtObject[0] != null)
							{
								component.hurtObject[0].active = true;
								GameHurtIcon component2 = component.hurtObject[0].GetComponent<GameHurtIcon>();
								component2.IconID = IconID;
							}
						}
						else if (component.hurtObject[0] != null)
						{
							component.hurtObject[0].active = false;
						}
					}
					else if (component.hurtObject[0] != null)
					{
						component.hurtObject[0].active = true;
						GameHurtIcon component3 = component.hurtObject[0].GetComponent<GameHurtIcon>();
						component3.IconID = IconID;
					}
				}
				else if (component.hurtObject[0] != null)
				{
					component.hurtObject[0].active = false;
				}
			}
			else if (forceid == 2)
			{
				// Damaged means 0 < curHp < maxHp, so full-health and dead units get no marker.
				if (component.froceID == 0 && gameObject.renderer.enabled && component.curHp > 0 && component.curHp < component.maxHp)
				{
					if (component.hurtObject[0] != null)
					{
						component.hurtObject[0].active = true;
						GameHurtIcon component4 = component.hurtObject[0].GetComponent<GameHurtIcon>();
						component4.IconID = IconID;
					}
				}
				else if (component.hurtObject[0] != null)
				{
					component.hurtObject[0].active = false;
				}
			}
			else if (forceid == 5)
			{
				// isTrap excludes enemies that are already trapped.
				if (component.froceID == 1 && gameObject.renderer.enabled && component.curHp > 0 && !component.isTrap)
				{
					if (component.hurtObject[0] != null)
					{
						component.hurtObject[0].active = true;
						GameHurtIcon component5 = component.hurtObject[0].GetComponent<GameHurtIcon>();
						component5.IconID = IconID;
					}
				}
				else if (component.hurtObject[0] != null)
				{
					component.hurtObject[0].active = false;
				}
			}
			else if (component.froceID == forceid && gameObject.renderer.enabled && component.curHp > 0)
			{
				if (component.hurtObject[0] != null)
				{
					component.hurtObject[0].active = true;
					GameHurtIcon component6 = component.hurtObject[0].GetComponent<GameHurtIcon>();
					component6.IconID = IconID;
				}
			}
			else if (component.hurtObject[0] != null)
			{
				component.hurtObject[0].active = false;
			}
		}
	}

	/// <summary>
	/// Switches off every unit and tower marker, whatever skill lit them.
	/// </summary>
	private void ClearHurtObject()
	{
		foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("Player"))
		{
			EnemyAI component = gameObject.GetComponent<EnemyAI>();
			if (component.hurtObject[0] != null)
			{
				component.hurtObject[0].active = false;
			}
		}
		foreach (GameObject gameObject2 in GameObject.FindGameObjectsWithTag("Tower"))
		{
			TowerBaseControler component2 = gameObject2.GetComponent<TowerBaseControler>();
			if (component2.hurtObject != null)
			{
				component2.hurtObject.active = false;
			}
		}
	}

	/// <summary>
	/// Disarms, drops the marker set and hides all markers. The Foreground reset applies to the
	/// button passed in, which ButtonClick gives as the button just pressed.
	/// </summary>
	private void ClearSkill(GameObject Cobject)
	{
		SkillType = 0;
		IsShowHurtObjectID = -1;
		ClearHurtObject();
		foreach (UISprite uISprite in Cobject.GetComponentsInChildren<UISprite>())
		{
			if (uISprite.gameObject.name == "Foreground")
			{
				uISprite.fillAmount = 0f;
				uISprite.spriteName = "uiskillun";
			}
		}
	}

	/// <summary>
	/// Spawns a unit for the tutorial branch: it sets the parent, path ids, production count, gold
	/// charge, cooldown and price state, then ends the tutorial lock. It does not itself check
	/// gold, cooldown or the peasant cap.
	/// </summary>
	private GameObject CreatObject(GameObject prefab, UISkillCooling skillAI)
	{
		GameObject unit = UnityEngine.Object.Instantiate(prefab) as GameObject;
		unit.transform.parent = init.GameParentPanel;
		setpath[0] = init.selectpath;
		setpath[1] = init.startpath;
		setpath[2] = init.endpath;
		unit.SendMessage("changepath", setpath);
		GameOver.playerProduce++;
		playercastle.playerGolds -= skillMakePrice[skillAI.skillindex];
		skillAI.now_time = max_maketime[skillAI.skillindex];
		skillAI.AnimationMoney.setPressState(skillMakePrice[skillAI.skillindex].ToString());
		IsInTeaching = false;
		return unit;
	}

	/// <summary>
	/// Handles a press on a built button, keyed by its skillindex. For unit buttons it plays the
	/// not-enough sound when the button is cooling, counting down or unaffordable, and it spawns
	/// the unit only when all three are clear. For targeted skills it sets SkillType and lights the
	/// markers, and the tap that casts comes later through SkillControl.
	/// </summary>
	private void ButtonClick(GameObject Cobject)
	{
		UISkillCooling component = Cobject.GetComponent<UISkillCooling>();
		// Tutorial branch: only level 1 acts, and only for the button and script step the tutorial
		// expects; every other press is dropped.
		if (IsInTeaching)
		{
			switch (GUIControler.GameSelectLevel)
			{
			case 1:
				if (component.skillindex == 0 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 1)
				{
					// Steps 1 and 3 each accept the peasant button.
					CreatObject(init.HumanPrefab[initGame.HumanPeasant], component);
				}
				else if (component.skillindex == 0 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 3)
				{
					CreatObject(init.HumanPrefab[initGame.HumanPeasant], component);
				}
				else if (component.skillindex == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 6)
				{
					// The inner level and step check repeats this branch's own condition, so the
					// footman is always handed to the script here.
					GameObject gameObject = CreatObject(init.HumanPrefab[initGame.HumanFootman], component);
					if (GUIControler.GameSelectLevel == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 6)
					{
						ScriptObject.MoveObject = gameObject;
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 7;
					}
				}
				break;
			}
			return;
		}
		// Dialogs, pauses, running scripts, the skill panel and tutorials all block normal
		// presses. A tutorial press is handled above only, even once CreatObject ends the lock.
		if (gameManager.isShowSkill || GameManager.isGameDialog || GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || IsInTeaching)
		{
			return;
		}
		if (GameManager.PlayerSelectForce == 0)
		{
			switch (component.skillindex)
			{
			case 0:
				// A blocked press plays the sound for any cause, but shows the qq price state only
				// when gold is short.
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				// Peasants also need fewer than 10 existing. At the cap, with gold and no
				// cooldown, the press does nothing and plays no sound.
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && init.PlayerpeasantNum < 10 && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject = UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanPeasant]) as GameObject;
					gameObject.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					gameObject.SendMessage("changepath", setpath);
					GameOver.playerProduce++;
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case 1:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject2 = UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanFootman]) as GameObject;
					gameObject2.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject2.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
					// Level 1 step 6 hands the new footman to the script and moves to step 7.
					if (GUIControler.GameSelectLevel == 1 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 6)
					{
						ScriptObject.MoveObject = gameObject2;
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 7;
					}
				}
				break;
			case SKILL_LIGHT:
				// Mana skills test playerMp and show the qm state instead of qq.
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					// If any skill is armed, ClearSkill disarms it first, so the test below always
					// passes. Pressing an armed skill again re-arms it rather than cancelling it.
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_LIGHT;
						IsShowHurtObjectID = 2;
						// Lights damaged own units with icon 1. IconID is updated only if at least
						// one unit matches, which Update covers for light.
						foreach (GameObject gameObject3 in GameObject.FindGameObjectsWithTag("Player"))
						{
							EnemyAI component2 = gameObject3.GetComponent<EnemyAI>();
							if (component2.froceID == 0 && component2.curHp < component2.maxHp && component2.curHp > 0 && component2.hurtObject[0] != null)
							{
								component2.hurtObject[0].active = true;
								GameHurtIcon component3 = component2.hurtObject[0].GetComponent<GameHurtIcon>();
								component3.IconID = 1;
								IconID = 1;
							}
						}
					}
				}
				break;
			case SKILL_FLASH:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_FLASH;
						IsShowHurtObjectID = 1;
						// Lights visible, live enemies with icon 2.
						foreach (GameObject gameObject4 in GameObject.FindGameObjectsWithTag("Player"))
						{
							EnemyAI component4 = gameObject4.GetComponent<EnemyAI>();
							if (component4.froceID == 1 && gameObject4.renderer.enabled && component4.curHp > 0 && component4.hurtObject[0] != null)
							{
								component4.hurtObject[0].active = true;
								GameHurtIcon component5 = component4.hurtObject[0].GetComponent<GameHurtIcon>();
								component5.IconID = 2;
								IconID = 2;
							}
						}
					}
				}
				break;
			case 4:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject5 = UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanPaladin]) as GameObject;
					gameObject5.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject5.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case 5:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject6 = UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanChariot]) as GameObject;
					gameObject6.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject6.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
					// The chariot counts toward TaskID4.
					if (GameTaskControler.CurTaskID > 0 && GameTaskControler.CurTask[GameTaskControler.CurTaskID - 1] == GameTaskControler.TaskID4 && GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] == 0)
					{
						GameTaskControler.CurTaskCount++;
						if (GameTaskControler.CurTaskCount >= GameTaskControler.ShowTaskCount[GameTaskControler.TaskID4])
						{
							GameTaskControler.CurTaskCount = GameTaskControler.ShowTaskCount[GameTaskControler.TaskID4];
							GameTaskControler.CurTaskState[GameTaskControler.CurTaskID - 1] = 1;
						}
						GameTaskControler.SaveTaskCount();
					}
				}
				break;
			case 6:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject7 = UnityEngine.Object.Instantiate(init.HumanPrefab[initGame.HumanGunner]) as GameObject;
					gameObject7.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					// Level 2 step 17 moves to 18 when a gunner is made.
					if (GUIControler.GameSelectLevel == 2 && ScriptGlobleDate.Script_LocalSystemVariates[0] == 17)
					{
						ScriptGlobleDate.Script_LocalSystemVariates[0] = 18;
					}
					gameObject7.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case SKILL_HumanTower:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_HumanTower;
						IsShowHurtObjectID = 3;
						// Lights visible tower bases with no tower built.
						foreach (GameObject gameObject8 in GameObject.FindGameObjectsWithTag("Tower"))
						{
							TowerBaseControler component6 = gameObject8.GetComponent<TowerBaseControler>();
							if (gameObject8.renderer.enabled && component6.TowerObject == null && component6.hurtObject != null)
							{
								component6.hurtObject.active = true;
							}
						}
					}
				}
				break;
			case SKILL_SNOW:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_SNOW;
					}
				}
				break;
			// Human indexes 9 to 11 become castle flags in InitButton rather than buttons, so
			// these cases do nothing.
			case 9:
				break;
			case 10:
				break;
			case 11:
				break;
			}
		}
		else if (GameManager.PlayerSelectForce == 2)
		{
			switch (component.skillindex)
			{
			case 0:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && init.PlayerpeasantNum < 10 && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject9 = UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesPeasant]) as GameObject;
					gameObject9.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					gameObject9.SendMessage("changepath", setpath);
					GameOver.playerProduce++;
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case 1:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject10 = UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesNear]) as GameObject;
					gameObject10.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject10.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case SKILL_ARROWS:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						// Arrows arms without markers; the casting tap picks its spot on the path.
						SkillType = SKILL_ARROWS;
					}
				}
				break;
			case SKILL_INVINCIBLE:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_INVINCIBLE;
						IsShowHurtObjectID = 0;
						// Lights own visible, live units with icon 3.
						foreach (GameObject gameObject11 in GameObject.FindGameObjectsWithTag("Player"))
						{
							EnemyAI component7 = gameObject11.GetComponent<EnemyAI>();
							if (component7.froceID == 0 && gameObject11.renderer.enabled && component7.curHp > 0 && component7.hurtObject[0] != null)
							{
								component7.hurtObject[0].active = true;
								GameHurtIcon component8 = component7.hurtObject[0].GetComponent<GameHurtIcon>();
								component8.IconID = 3;
								IconID = 3;
							}
						}
					}
				}
				break;
			case 4:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject12 = UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesFar]) as GameObject;
					gameObject12.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject12.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case SKILL_COPY:
				// Copy has no price check here because its cost depends on the target. Only units
				// the player can afford get a marker (icon 4), and peasants only below the cap of
				// 10.
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_COPY;
						IsShowHurtObjectID = 4;
						foreach (GameObject gameObject13 in GameObject.FindGameObjectsWithTag("Player"))
						{
							EnemyAI component9 = gameObject13.GetComponent<EnemyAI>();
							if (component9.froceID == 0 && gameObject13.renderer.enabled && component9.curHp > 0 && playercastle.playerMp >= component9.maxHp / 2 && component9.hurtObject[0] != null && (component9.EnemyID != 0 || (component9.EnemyID == 0 && init.PlayerpeasantNum < 10)))
							{
								component9.hurtObject[0].active = true;
								GameHurtIcon component10 = component9.hurtObject[0].GetComponent<GameHurtIcon>();
								component10.IconID = 4;
								IconID = 4;
							}
						}
					}
				}
				break;
			case SKILL_ElvesTower:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_ElvesTower;
						IsShowHurtObjectID = 3;
						foreach (GameObject gameObject14 in GameObject.FindGameObjectsWithTag("Tower"))
						{
							TowerBaseControler component11 = gameObject14.GetComponent<TowerBaseControler>();
							if (gameObject14.renderer.enabled && component11.TowerObject == null && component11.hurtObject != null)
							{
								component11.hurtObject.active = true;
							}
						}
					}
				}
				break;
			case 7:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject15 = UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesDruid]) as GameObject;
					gameObject15.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject15.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			// Elves index 8, like 11, becomes a castle flag, so the press does nothing.
			case 8:
				break;
			case SKILL_CALL:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_CALL;
					}
				}
				break;
			case 10:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject16 = UnityEngine.Object.Instantiate(init.ElvesPrefab[initGame.ElvesPanda]) as GameObject;
					gameObject16.transform.parent = init.GameParentPanel;
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject16.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case 11:
				break;
			}
		}
		else if (GameManager.PlayerSelectForce == 1)
		{
			switch (component.skillindex)
			{
			case 0:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && init.PlayerpeasantNum < 10 && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject17 = UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsPeasant]) as GameObject;
					gameObject17.transform.parent = init.GameParentPanel;
					// With PlayerNotInit set, orc units start at the player castle and skip their
					// own path setup before the path ids arrive.
					if (PlayerNotInit)
					{
						EnemyAI component12 = gameObject17.GetComponent<EnemyAI>();
						gameObject17.transform.position = init.playerCastle.gameObject.transform.position;
						component12.IsInitPath = false;
					}
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					gameObject17.SendMessage("changepath", setpath);
					GameOver.playerProduce++;
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case 1:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject18 = UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsNear]) as GameObject;
					gameObject18.transform.parent = init.GameParentPanel;
					if (PlayerNotInit)
					{
						EnemyAI component13 = gameObject18.GetComponent<EnemyAI>();
						gameObject18.transform.position = init.playerCastle.gameObject.transform.position;
						component13.IsInitPath = false;
					}
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject18.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case 2:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject19 = UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsBehemoth]) as GameObject;
					gameObject19.transform.parent = init.GameParentPanel;
					if (PlayerNotInit)
					{
						EnemyAI component14 = gameObject19.GetComponent<EnemyAI>();
						gameObject19.transform.position = init.playerCastle.gameObject.transform.position;
						component14.IsInitPath = false;
					}
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject19.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case 3:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject20 = UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsFar]) as GameObject;
					gameObject20.transform.parent = init.GameParentPanel;
					if (PlayerNotInit)
					{
						EnemyAI component15 = gameObject20.GetComponent<EnemyAI>();
						gameObject20.transform.position = init.playerCastle.gameObject.transform.position;
						component15.IsInitPath = false;
					}
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject20.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case SKILL_BOMB:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_BOMB;
					}
				}
				break;
			case SKILL_OrcsTower:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_OrcsTower;
						IsShowHurtObjectID = 3;
						foreach (GameObject gameObject21 in GameObject.FindGameObjectsWithTag("Tower"))
						{
							TowerBaseControler component16 = gameObject21.GetComponent<TowerBaseControler>();
							if (gameObject21.renderer.enabled && component16.TowerObject == null && component16.hurtObject != null)
							{
								component16.hurtObject.active = true;
							}
						}
					}
				}
				break;
			case SKILL_TRAP:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_TRAP;
						IsShowHurtObjectID = 5;
						foreach (GameObject gameObject22 in GameObject.FindGameObjectsWithTag("Player"))
						{
							EnemyAI component17 = gameObject22.GetComponent<EnemyAI>();
							// Lights visible, live, untrapped enemies with icon 5.
							if (component17.froceID == 1 && gameObject22.renderer.enabled && component17.curHp > 0 && !component17.isTrap && component17.hurtObject[0] != null)
							{
								component17.hurtObject[0].active = true;
								GameHurtIcon component18 = component17.hurtObject[0].GetComponent<GameHurtIcon>();
								component18.IconID = 5;
								IconID = 5;
							}
						}
					}
				}
				break;
			case 7:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerGolds)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerGolds)
					{
						component.AnimationMoney.setPressState("qq" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerGolds)
				{
					GameObject gameObject23 = UnityEngine.Object.Instantiate(init.OrcsPrefab[initGame.OrcsWitchdoctor]) as GameObject;
					gameObject23.transform.parent = init.GameParentPanel;
					if (PlayerNotInit)
					{
						EnemyAI component19 = gameObject23.GetComponent<EnemyAI>();
						gameObject23.transform.position = init.playerCastle.gameObject.transform.position;
						component19.IsInitPath = false;
					}
					setpath[0] = init.selectpath;
					setpath[1] = init.startpath;
					setpath[2] = init.endpath;
					GameOver.playerProduce++;
					gameObject23.SendMessage("changepath", setpath);
					playercastle.playerGolds -= skillMakePrice[component.skillindex];
					component.now_time = max_maketime[component.skillindex];
					component.AnimationMoney.setPressState(skillMakePrice[component.skillindex].ToString());
				}
				break;
			case SKILL_SACRIFICE:
				if (component.now_time > 0f || now_activetime[component.skillindex] > 0f || skillMakePrice[component.skillindex] > playercastle.playerMp)
				{
					if (skillMakePrice[component.skillindex] > playercastle.playerMp)
					{
						component.AnimationMoney.setPressState("qm" + skillMakePrice[component.skillindex]);
					}
					PlayEffect(NotEnoughEffectSound);
				}
				if (component.now_time == 0f && now_activetime[component.skillindex] == 0f && skillMakePrice[component.skillindex] <= playercastle.playerMp)
				{
					if (SkillType != 0)
					{
						ClearSkill(Cobject);
					}
					if (SkillType == 0)
					{
						SkillType = SKILL_SACRIFICE;
						IsShowHurtObjectID = 0;
						foreach (GameObject gameObject24 in GameObject.FindGameObjectsWithTag("Player"))
						{
							EnemyAI component20 = gameObject24.GetComponent<EnemyAI>();
							// Lights own visible, live units with icon 6.
							if (component20.froceID == 0 && gameObject24.renderer.enabled && component20.curHp > 0 && component20.hurtObject[0] != null)
							{
								component20.hurtObject[0].active = true;
								GameHurtIcon component21 = component20.hurtObject[0].GetComponent<GameHurtIcon>();
								component21.IconID = 6;
								IconID = 6;
							}
						}
					}
				}
				break;
			// Orc indexes 9 and 10 become castle flags and 11 gets no button, so these cases do
			// nothing.
			case 9:
				break;
			case 10:
				break;
			case 11:
				break;
			}
		}
	}

	/// <summary>
	/// Tests whether a 2D point lies inside the bounds. The z used is whatever the shared field testPoint
	/// holds, 0 unless changed elsewhere, so the bounds must span that z.
	/// </summary>
	private bool isCon(float x, float y, Bounds box)
	{
		testPoint.x = x;
		testPoint.y = y;
		if (box.Contains(testPoint))
		{
			return true;
		}
		return false;
	}
}
