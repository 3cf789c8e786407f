using UnityEngine;

public class BigMapControler : MonoBehaviour
{
    public static int[] BigLevelUnLock = new int[3];
    public static int[] CurLockLevel = new int[3];
    public static int[,] LevelUnLock = new int[3, 10];
}
