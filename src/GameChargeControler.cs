/*
 * Purchase panel whose OnBuyN handlers send a pay code, a price from MiPayControler.payPrece and a
 * quantity of 1 to MiPayControler.MiPay. Update keeps GameManager.isGameDialog true every frame
 * while the panel exists, blocking other menus. OnClosedThis releases the lock and destroys the
 * panel, unless IsSureBuy or IsPurchased is set.
 */
using UnityEngine;

public class GameChargeControler : MonoBehaviour
{
    MiPayControler Mipay;
    public static bool IsPurchased = false;
    public UISprite Buy2;
    public UISprite Buy4;
    public UISprite Buy10;
    GUIControler gui;

    public static bool IsSureBuy = false;

    // Use this for initialization
    void Start()
    {
        Mipay = GameObject.Find("AdsManager").GetComponent<MiPayControler>();
        gui = GameObject.Find("GameUI").GetComponent<GUIControler>();
        InitLanguage();
    }

    private void InitLanguage()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Set every frame, so nothing else can clear the lock while the panel is open.
        GameManager.isGameDialog = true;
    }

    void OnBuy1OK()
    {
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_03", MiPayControler.payPrece[1].ToString(), "1" });
    }
    void OnBuy2OK()
    {
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_04", MiPayControler.payPrece[2].ToString(), "1" });
    }

    void OnBuy3OK()
    {
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_05", MiPayControler.payPrece[3].ToString(), "1" });
    }

    void OnBuy4OK()
    {
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_06", MiPayControler.payPrece[4].ToString(), "1" });
    }

    void OnBuy5OK()
    {
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_07", MiPayControler.payPrece[5].ToString(), "1" });
    }

    
    void OnBuy6OK()
    {
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_08", MiPayControler.payPrece[6].ToString(), "1" });
    }

    void OnBuy7OK()
    {
        // Sends the same code and price index as OnBuy2OK.
        Mipay.MiPay(new string[] { "YOUR_PAY_CODE_04", MiPayControler.payPrece[2].ToString(), "1" });
    }

    void OnBuy1()
    {
        OnBuy1OK();
    }
    void OnBuy2()
    {
        OnBuy2OK();
    }

    void OnBuy3()
    {
        OnBuy3OK();
    }

    void OnBuy4()
    {
        OnBuy4OK();
    }

    void OnBuy5()
    {
        OnBuy5OK();
    }

    
    void OnBuy6()
    {
        OnBuy6OK();
    }

    void OnBuy7()
    {
        OnBuy7OK();
    }


    private void Purchased()
    {
        var go = gui.SureDialog();
        var dialog = go.GetComponent<DialogText>();
        dialog.textlabel.text = "已购买！";
        dialog.DilaTextType = -1;
    }

    /// <summary>
    /// The static flag allows one confirmation at a time. DialogText gets this object and
    /// functionName as its callback target.
    /// </summary>
    private void SureBuy(string showtext, string functionName)
    {
        if (IsSureBuy)
        {
            return;
        }
        IsSureBuy = true;
        var go = gui.SureDialog();
        var dialog = go.GetComponent<DialogText>();
        dialog.textlabel.text = showtext;
        dialog.functionName = functionName;
        dialog.target = gameObject;
        dialog.DilaTextType = 100;
    }

    private void OnClosedThis()
    {
        if (IsSureBuy)
        {
            return;
        }

        if (IsPurchased)
        {
            return;
        }
        
        // The lock is released before Destroy because Update stops setting it once the panel is
        // gone.
        GameManager.isGameDialog = false;
        Destroy(gameObject);
    }
}
