/*
 * Shows the objective of the level being played on the pause screen. Start writes a fixed heading
 * into TaskLabel and picks the objective text from taskdes by GUIControler.GameSelectLevel. Update
 * then shows or hides both labels every frame, following GameManager.isGameDialog, so they stay
 * out of the way while a dialog is open.
 */
using UnityEngine;

public class GamePauseControler : MonoBehaviour
{
	public UILabel TaskLabel;
	public UILabel TaskDes;
	/// <summary>
	/// One objective per level, 36 entries, read as taskdes[level - 1]; a selected level outside 1
	/// to 36 makes Start throw IndexOutOfRangeException.
	/// </summary>
	private string[] taskdes = new string[]
	{
		"北境の王の軍隊を全滅。",
		"北境の王の砦を破壊。",
		"障害を一掃し海岸に到着",
		"金貨2000を収集し精霊の基地を破壊。",
		"軍歌氏族の砦を破壊。",
		"囚われた聖堂騎士を救出し軍歌氏族に教訓を与える！",
		"基地を防衛。軍歌氏族の攻撃に抵抗。",
		"精霊の拠点を破壊。",
		"北境の王と終末蛮ハンマーの共同攻撃を粉砕！",
		"精霊族の攻撃に抵抗。",
		"軍歌氏族一族の包囲のうち。",
		"砕岩巨獣を倒す。",
		"罠で5名の血吼戦士を捕まえる。",
		"軍歌氏族の拠点を破壊。",
		"月神精霊の攻撃に耐える！",
		"氷河軍団の拠点を破壊。",
		"スミレ公爵と勝負\u200B\u200B！",
		"獣族基地に到着し精霊に反撃。",
		"スミレ公爵の攻撃に8分耐える。",
		"部落のため連合軍の攻勢を撃破！",
		"蛮ハンマー部族の騒擾を退治。",
		"敵の基地を破壊。",
		"少なくとも1名のパンダ忍者がアルテミス祭司の城に到着。",
		"精霊の砦を破壊！",
		"できるだけ多くの戦争の木を建造しマナを2000まで回復。",
		"風行者の拠点を破壊。",
		"軍歌氏族のゾンビ封鎖線を突破。",
		"試合に勝ってスミレ公爵の砦を破壊。",
		"陣地を守れ！精霊の攻撃に抵抗。",
		"基地を防衛。アルテミスの森の侵入者を全滅！",
		"敵の基地を破壊！",
		"敵の基地を破壊！",
		"敵の基地を破壊！",
		"敵の基地を破壊！",
		"敵の基地を破壊！",
		"敵の基地を破壊！"
	};
	private string[] taskdes_en = new string[]
	{
		"Kill the Northn King's Army",
		"Destroy the fort of the king in the north.",
		"Clear away the obstacles, to reach the coast!",
		"Collected 1000 gold, or destroy the wizard's base.",
		"Destroy the fortress Warsong clan.",
		"Rescued trapped Templar,kill Warsong clan.",
		"Defend the base,Warsong Offensive defense within a certain time.",
		"Destroy Sun Elf's base.",
		"Beat their joint offense.",
		"Defense for a period of time.",
		"Break through the encirclement.",
		"Kill Orc Monster.",
		"Caught five Warriors with traps.",
		"Destroy the stronghold of Warsong clan.",
		"Defensive attack within a certain. time",
		"Destroy Ice Legion Stronghold.",
		"Defeat the enemy.",
		"Reach Orc's base,Kill Sun Elf.",
		"Withstand the enemy's attack, adhere 8 minutes.",
		"For the Horde!Destroy the coalition!",
		"Beat The Hammer Tribe.",
		"Destroy the enemy base.",
		"At least one panda ninja reach the castle of moonelf.",
		"Destroy the fortress of SunElf.",
		"Build Ancient War As much as possible.restore 2000 mana.",
		"Destroy the base of SunElf.",
		"Breakthrough skeleton front.",
		"Win the game, and then to destroy the enemy's castle.",
		"Defend the SunElve's attack.",
		"Defend the base, and eliminate the invaders!",
		"Destroy enemy position.",
		"Destroy enemy position.",
		"Destroy enemy position.",
		"Destroy enemy position.",
		"Destroy enemy position.",
		"Destroy enemy position."
	};
	private void Start()
	{
		this.TaskLabel.text = "任務";
		// GameSelectLevel counts from 1, so level 4 shows taskdes[3]; the text is read once here
		// and does not follow later level changes.
		this.TaskDes.text = this.taskdes[GUIControler.GameSelectLevel - 1];
	}
	private void Update()
	{
		// This runs every frame rather than once because other screens raise and clear the dialog
		// flag; the battle shop, for one, sets it on every frame while it exists.
		if (GameManager.isGameDialog)
		{
			this.TaskLabel.gameObject.active = false;
			this.TaskDes.gameObject.active = false;
		}
		else
		{
			this.TaskLabel.gameObject.active = true;
			this.TaskDes.gameObject.active = true;
		}
	}
}
