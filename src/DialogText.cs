using UnityEngine;

/// <summary>
/// The confirm dialog: a text and two buttons. Closing it (either button) clears the dialog flags,
/// then OK runs the action of DilaTextType, then the dialog destroys itself. Cancel runs no action.
/// </summary>
public class DialogText : MonoBehaviour
{
    public UILabel textlabel;
    public string functionName;
    public GameObject target;
    public int DilaTextType;

    void OnOK()
    {
        Close();
        switch (DilaTextType)
        {
            case -1:
                GameManager.isGamePause = false;
                Send();
                break;
            case -2:
            case -3:
            case 100:
                Send();
                break;
            case 0:
                Camera.main.GetComponent<GameManager>().Back_MainMenuQuit();
                break;
            case 1:
                Application.Quit();
                break;
            case 2: BuyBoost(0); break;
            case 3: BuyBoost(1); break;
            case 4: BuyBoost(2); break;
            case 5: BuyBoost(3); break;
            case 9: BuyBoost(4); break;
            case 10: BuyBoost(5); break;
            case 6:
            case 7:
            case 8:
                GameMainMeun.DeleteSave = DilaTextType - 5;
                break;
        }
        Destroy(gameObject);
    }

    void OnCancel()
    {
        Close();
        Destroy(gameObject);
    }

    void Close()
    {
        GameManager.isGameDialog = false;
        GameChargeControler.IsSureBuy = false;
        GameRunShopControler.isGameRunShopshow = false;
    }

    void Send()
    {
        if (target != null && !string.IsNullOrEmpty(functionName))
        {
            target.SendMessage(functionName);
        }
    }

    /// <summary>The shop's boosts 0..5 in GameShopControler.Price order: J, K, I, L, Q, R.</summary>
    void BuyBoost(int index)
    {
        int price = GameShopControler.Price[index];
        GlobalGameDate.DiamondCount -= price;
        switch (index)
        {
            case 0: GlobalGameDate.StoneCount += 1; break;
            case 1: GlobalGameDate.FireCount += 1; break;
            case 2: GlobalGameDate.GoldCount += 1; break;
            case 3: GlobalGameDate.L = 1; break;
            case 4: GlobalGameDate.IceDiskCount += 1; break;
            case 5: GlobalGameDate.FireDiskCount += 1; break;
        }
        MiPayControler.UMBuy(new string[] { "Item" + (index + 1), "1", price.ToString() });
        GlobalGameDate.SaveGameDate("");
    }
}
