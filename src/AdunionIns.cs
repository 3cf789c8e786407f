using UnityEngine;

public class AdunionIns : MonoBehaviour
{
    public static bool ShowAds;
    public static AdunionIns Instance;

    public void ShowFaceBook()
    {
    }
}
