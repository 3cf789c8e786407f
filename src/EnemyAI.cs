using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public static int gamespeed = 1;
    public int curHp;
    public int maxHp;
    public int defence;
    public int froceID;
    public int EnemyID;
    public int AllEnemyID;
    public bool isTrap;
    public GameObject[] hurtObject;
    public GameObject uimap;
    public int movepoint;
    public bool IsInitPath = true;
    public int dir = 1;

    public void ReduceHP(int hp)
    {
    }

    public void setdie()
    {
    }

    public void cleartarget()
    {
    }

    public bool isBeAttacked()
    {
        return false;
    }

    public void sethurt(int id, float time)
    {
    }

    public void setWin()
    {
    }

    public void setFail()
    {
    }

    public void setappear()
    {
    }

    public void SetSkinNormal()
    {
    }
}
