using UnityEngine;

public class TinyGiftControler : MonoBehaviour
{
    public static int IsShowTinyGift;

    public static void ReadTinyGift()
    {
    }
}
