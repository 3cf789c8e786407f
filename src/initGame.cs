/*
 * Holds match setup data for the scene: faction unit index constants, prefab arrays, starting
 * creature counts, path selection fields and references to castles, map objects and money
 * displays. Its Start only resets the local script flags and turns AdunionIns.ShowAds on; no other
 * field is read within this class.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 游戏初始化脚本，包括地图配置信息添加  野怪关联等
/// </summary>
public class initGame : MonoBehaviour
{
    /// <summary>
    /// Each faction's constants restart at 0, so the same number means a different unit depending
    /// on faction, and Elves place their tower at 9 while the other two use 8.
    /// </summary>
    public const int C_Stone = 0;
    public const int C_Skill = 1;

    //人方
    public const int HumanPeasant = 0;
    public const int HumanFootman = 1;
    public const int HumanGunner = 2;
    public const int HumanPaladin = 3;
    public const int HumanChariot = 4;

    public const int HumanSkillLight = 5;
    public const int HumanSkillFlash = 6;
    public const int HumanSkillSnow = 7;
    public const int HumanTower = 8;
    //精灵
    public const int ElvesPeasant = 0;
    public const int ElvesNear = 1;
    public const int ElvesFar = 2;
    public const int ElvesDruid = 3;
    public const int ElvesPanda = 4;

    public const int ElvesSkillInvincible = 5;
    public const int ElvesSkillCopy = 6;
    public const int ElvesSkillCall = 7;
    public const int ElvesSkillArrows = 8;
    public const int ElvesTower = 9;
    //绿方
    public const int OrcsPeasant = 0;
    public const int OrcsNear = 1;
    public const int OrcsFar = 2;
    public const int OrcsBehemoth = 3;
    public const int OrcsWitchdoctor = 4;

    public const int OrcsSkillSacrifice = 5;
    public const int OrcsSkillTrap = 6;
    public const int OrcsSkillPoisonbomb = 7;
    public const int OrcsTower = 8;

    /// <summary>
    /// Public for other scripts but hidden from the Inspector; selectpath starts at 1 and the two
    /// path indices at 0.
    /// </summary>
    [HideInInspector]
    public int selectpath = 1;//选择目的地
    /// <summary>
    /// 选择出怪的路线
    /// 1 2  2 3/4   5 
    /// 
    /// </summary>
    [HideInInspector]
    public int startpath = 0;//当前路线
    [HideInInspector]
    public int endpath = 0;//终点路线
    public GameObject[] HumanPrefab;//

    public GameObject[] ElvesPrefab;//

    public GameObject[] OrcsPrefab;//

    public GameObject[] C;

    public GameObject OrcsSkull;

    #region 初始野怪设置
    /// <summary>
    /// Starting counts default to 0 and are set per map in the Inspector.
    /// </summary>
    public int PlayerpeasantNum = 0;//第三种野怪数量
    public int EnemypeasantNum = 0;//第三种野怪数量
    public int EnemyNearNum = 0;//近战野怪数量
    public int EnemyFarNum = 0;//远程野怪数量
    public int EnemyAssistNum = 0;//辅助野怪数量
    public int EnemyLargeNum = 0;//大型野怪数量
    public int EnemyTowerNum = 0;//防御塔数量


    #endregion
    public Transform GameParentPanel;
    public Transform MapEnd;
    public CastleAI playerCastle;
    public CastleAI enemyCastle;

    public UIMoneyControler GoldAnimation;
    public UIMoneyControler MpAnimation;
    void Start()
    {
        // The local script flags are cleared when the match scene starts.
        ScriptGlobleDate.InitLocalSystemVariates();
        // Runs after the flag reset, so ShowAds is true at the start of every match scene.
        AdunionIns.ShowAds = true;
    }
}
