using UnityEngine;

/// <summary>
/// Small gift panel, offered once after the gift panel closes; opening it marks it shown and saves that.
/// </summary>
public class TinyGiftControler : MonoBehaviour
{
    private MiPayControler Mipay;
    public static int IsShowTinyGift;
    private static string SaveTinyGiftName = "TinyGift";

    void Start()
    {
        Mipay = GameObject.Find("AdsManager").GetComponent<MiPayControler>();
        IsShowTinyGift = 1;
        PlayerPrefsX.SetInt(SaveTinyGiftName, IsShowTinyGift);
    }

    /// <summary>A missing key means 0, not shown yet.</summary>
    public static void ReadTinyGift()
    {
        if (PlayerPrefsX.HasKey(SaveTinyGiftName))
        {
            IsShowTinyGift = PlayerPrefsX.GetInt(SaveTinyGiftName);
        }
        else
        {
            IsShowTinyGift = 0;
        }
    }

    void OnBuy2OK()
    {
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_02", MiPayControler.payPrece[0].ToString(), "1" });
        GameManager.isGameDialog = false;
        GameManager.isGamePause = false;
        Destroy(this.gameObject);
    }

    void OnClosed()
    {
        GameManager.isGameDialog = false;
        GameManager.isGamePause = false;
        Destroy(this.gameObject);
    }
}
