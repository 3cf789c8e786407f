using UnityEngine;

/// <summary>
/// The ad union, on "AdsManager": ShowAds says whether the current screen may carry a banner;
/// ShowFaceBook opens the Facebook page.
/// </summary>
public class AdunionIns : MonoBehaviour
{
    public static bool ShowAds;
    public static AdunionIns Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowFaceBook()
    {
        Ads.Show("Facebook page");
    }
}
