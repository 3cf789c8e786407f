/*
 * Handles the game-over purchase dialog. Buying sets IsBuyGameFail to 1, starts a MiPay payment
 * with payPrece[6] and resumes play. Closing clears the flag and returns to the main menu through
 * GameManager. Both paths destroy the dialog.
 */
using UnityEngine;

public class GameFailShop : MonoBehaviour {
	private MiPayControler Mipay;
	public static int IsBuyGameFail=0;
	
	private GameManager gameManager;
	
	void Start () {		
		IsBuyGameFail = 0;
		
		gameManager = Camera.mainCamera.GetComponent<GameManager>();
		
		Mipay = GameObject.Find("AdsManager").GetComponent<MiPayControler>();		
	}
	void OnBuy2OK(){
		IsBuyGameFail=1;
		Mipay.MiPay(new string[]{"YOUR_PAYCODE_08",MiPayControler.payPrece[6].ToString(),"1"});
        GameManager.isGameDialog=false;
        GameManager.isGamePause=false;		
		Destroy(this.gameObject);	
	}
	void OnClosed(){
		IsBuyGameFail = 0;
		gameManager.Back_MainMenuQuit();
		
		GameManager.isGameDialog=false;
		GameManager.isGamePause=false;
		Destroy(this.gameObject);	
	}
}
