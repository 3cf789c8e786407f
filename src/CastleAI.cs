using UnityEngine;

public class CastleAI : MonoBehaviour
{
    public int playerGolds;
    public int playerMp;
    public bool CastleHumanSkill1;
    public bool CastleHumanSkill2;
    public bool CastleHumanSkill3;
    public bool CastleElvesSkill1;
    public bool CastleElvesSkill2;
    public bool CastleOrcsSkill1;
    public bool CastleOrcsSkill2;
}
