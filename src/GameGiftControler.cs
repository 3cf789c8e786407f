/*
 * Handles the gift purchase dialog. Buying sets IsShowGift, starts a MiPay payment with
 * payPrece[5] and resumes play. Closing re-reads the tiny-gift state and, if IsShowTinyGift is 0,
 * opens the tiny-gift dialog with the dialog flag still set; otherwise it unpauses. Both paths
 * destroy this dialog.
 */
using UnityEngine;

public class GameGiftControler : MonoBehaviour {
	private MiPayControler Mipay;
	public static bool IsShowGift=false;
	
	public UISprite PriceDisplay;
	private GUIControler gui;
	// Use this for initialization
	void Start () {
		Mipay = GameObject.Find("AdsManager").GetComponent<MiPayControler>();
		gui = GameObject.Find("GameUI").GetComponent<GUIControler>();
	}
	void OnBuy2OK(){
		IsShowGift=true;
		Mipay.MiPay(new string[]{"YOUR_PAYCODE_07",MiPayControler.payPrece[5].ToString(),"1"});
        GameManager.isGameDialog=false;
        GameManager.isGamePause=false;		
		Destroy(this.gameObject);	
	}
	void OnClosed(){
     
        GameManager.isGameDialog=false;
		
		TinyGiftControler.ReadTinyGift();
		if(TinyGiftControler.IsShowTinyGift==0)
		{
			// The dialog flag stays true here, so the game remains paused for the next dialog.
			gui.ShowTinyGift();
			GameManager.isGameDialog=true;
		}else{
			
			GameManager.isGameDialog=false;
			GameManager.isGamePause=false;
		}
		Destroy(this.gameObject);	
	}
}
