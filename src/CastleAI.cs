using UnityEngine;

/// <summary>
/// A side's castle: its gold and mana, the castle passives bought in the skill panel, and for the AI
/// castle (initGame.enemyCastle) the production of its units.
/// </summary>
public class CastleAI : MonoBehaviour
{
    public int playerGolds;
    public int playerMp;
    /// <summary>Human faith 1..3: mana regeneration up, more, most.</summary>
    public bool CastleHumanSkill1;
    public bool CastleHumanSkill2;
    public bool CastleHumanSkill3;
    /// <summary>Elves: every unit of the side may dodge a hit (1 and 2 in 100).</summary>
    public bool CastleElvesSkill1;
    public bool CastleElvesSkill2;
    /// <summary>Orcs: a kill may plunder 1 or 3 gold.</summary>
    public bool CastleOrcsSkill1;
    public bool CastleOrcsSkill2;

    /// <summary>Gold per second, and per mining peasant per second.</summary>
    public float GoldPerSecond = 2f;
    public float GoldPerPeasant = 5f;
    /// <summary>Mana per second, and what each faith adds to it.</summary>
    public float MpPerSecond = 2f;
    public float[] FaithMp = new float[] { 1f, 2f, 4f };
    public int[] DodgeChance = new int[] { 1, 2 };
    public int PlunderChance = 50;
    public int[] PlunderGold = new int[] { 1, 3 };

    /// <summary>The AI castle's time between two units, by GameManager.EnenmyAILevel (0..2).</summary>
    public float[] ProduceTime = new float[] { 20f, 15f, 10f };
    /// <summary>Gold price of the race's units 0..4 (peasant, near, far, large, assist).</summary>
    public int[] ProducePrice = new int[] { 50, 100, 150, 250, 200 };
    /// <summary>Peasants the AI keeps mining.</summary>
    public int ProducePeasants = 2;

    private float goldTime;
    private float mpTime;
    private float produceControl;
    private initGame init;

    void Start()
    {
        init = Camera.mainCamera.GetComponent<initGame>();
    }

    void Update()
    {
        if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching || GameOver.IsGameOver)
        {
            return;
        }
        float time = Time.deltaTime * EnemyAI.gamespeed;

        int peasants = 0;
        EnemyAI own = GetComponent<EnemyAI>();
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("Gold"))
        {
            GoldAI gold = g.GetComponent<GoldAI>();
            if (gold != null && own != null && gold.froceID == own.froceID)
            {
                peasants += gold.PeasantNum;
            }
        }
        goldTime += time * (GoldPerSecond + GoldPerPeasant * peasants);
        if (goldTime >= 1)
        {
            playerGolds += (int)goldTime;
            goldTime -= (int)goldTime;
        }

        float mp = MpPerSecond;
        if (CastleHumanSkill1)
        {
            mp += FaithMp[0];
        }
        if (CastleHumanSkill2)
        {
            mp += FaithMp[1];
        }
        if (CastleHumanSkill3)
        {
            mp += FaithMp[2];
        }
        mpTime += time * mp;
        if (mpTime >= 1)
        {
            playerMp += (int)mpTime;
            mpTime -= (int)mpTime;
        }

        if (init != null && init.enemyCastle == this)
        {
            produceControl += time;
            if (produceControl >= ProduceTime[GameManager.EnenmyAILevel])
            {
                produceControl = 0;
                Produce();
            }
        }
    }

    /// <summary>
    /// One unit of the AI's race: a peasant while it has fewer than ProducePeasants, else one of the
    /// fighting units it can pay for.
    /// </summary>
    private void Produce()
    {
        GameObject[] prefabs;
        switch (GameManager.EnenmySelectForce)
        {
            case 1:
                prefabs = init.ElvesPrefab;
                break;
            case 2:
                prefabs = init.OrcsPrefab;
                break;
            default:
                prefabs = init.HumanPrefab;
                break;
        }
        int index;
        if (init.EnemypeasantNum < ProducePeasants)
        {
            index = 0;
        }
        else
        {
            index = Random.Range(1, 5);
            while (index > 1 && ProducePrice[index] > playerGolds)
            {
                index--;
            }
        }
        if (ProducePrice[index] > playerGolds || prefabs == null || prefabs.Length <= index || prefabs[index] == null)
        {
            return;
        }
        playerGolds -= ProducePrice[index];
        GameObject unit = Instantiate(prefabs[index]) as GameObject;
        unit.transform.parent = init.GameParentPanel;
        EnemyAI ai = unit.GetComponent<EnemyAI>();
        ai.froceID = 1;
        ai.dir = 0;
        unit.SendMessage("changepath", new int[] { init.selectpath, init.startpath, init.endpath });
        GameOver.enemyProduce++;
    }

    /// <summary>An Elves castle's units dodge a hit by chance.</summary>
    public bool Dodge()
    {
        int chance = 0;
        if (CastleElvesSkill1)
        {
            chance += DodgeChance[0];
        }
        if (CastleElvesSkill2)
        {
            chance += DodgeChance[1];
        }
        return chance > 0 && Random.Range(0, 100) < chance;
    }

    /// <summary>An Orcs castle may take gold for a kill of its side.</summary>
    public void Plunder()
    {
        if (!CastleOrcsSkill1 && !CastleOrcsSkill2)
        {
            return;
        }
        if (Random.Range(0, 100) < PlunderChance)
        {
            playerGolds += CastleOrcsSkill2 ? PlunderGold[1] : PlunderGold[0];
        }
    }
}
