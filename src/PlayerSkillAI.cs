using UnityEngine;

public class PlayerSkillAI : MonoBehaviour
{
    public int SkillIndex;
    public GameObject AttackTarget;
    public GameObject ElvesCallObject;
}
