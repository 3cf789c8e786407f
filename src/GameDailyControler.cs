/*
 * Runs a five-step daily login reward using static state on InitNetWork: GetTimes is the streak
 * count, GetDay is the day of the last claim, and preTime and curTime hold the last claim date and
 * today as year, month and day. Start sets the sprites for the claim button and the five day
 * slots. Update counts down to the next day once today's reward is taken. OnGetDolds updates the
 * streak, grants items, saves everything through PlayerPrefsX and calls Init again so the slots
 * redraw.
 */
using UnityEngine;

public class GameDailyControler : MonoBehaviour {
	private GUIControler gui;
	
	public UIButton ButtonGet;
	public UILabel TimeShow;
	public UISprite ShowDaily;
	public UISprite ShowBg;
	
	public GameObject[] ShowDailyObject;
	
	/// <summary>
	/// Indexed by the streak count, with a cap at index 4, to pick the banner sprite.
	/// </summary>
	private string[] DailyName = {"mm8","mm9","mm10","mm11","mm12"};
	private string[] DailyBgName = {"mm13","mm14","mm15","mm16","mm17"};
	private string[] DailyBgName_en = {"mm27","mm28","mm29","mm30","mm32"};
	
	private int[] DailyGolds = {5,15,35,75,155};
	
	// Use this for initialization
	void Start () {
		gui = GameObject.Find("GameUI").GetComponent<GUIControler>();	
						
		InitLanguage();
		
		Init();
		
		// Streaks of five or more stay on the last sprite, because the array has only five
		// entries.
		if(InitNetWork.GetTimes>=5){
			ShowDaily.spriteName = DailyName[4];
		}else{
			ShowDaily.spriteName = DailyName[InitNetWork.GetTimes];
		}
		
		// Without a network, the button is greyed out and the countdown label shows a
		// network-error message instead of a time.
		if(InitNetWork.NoNetWork){
			ButtonGet.hover = Color.gray;
			UISprite sprite = ButtonGet.GetComponentInChildren<UISprite>();
			sprite.color = Color.gray;
			sprite.spriteName = "mm3";	
			TimeShow.text = "网络异常！";
		}
	}
	
	/// <summary>
	/// preTime and curTime both hold year, month and day, and all three must match to count as
	/// already claimed.
	/// </summary>
	private void InitLanguage(){
		UISprite sprite = ButtonGet.GetComponentInChildren<UISprite>();
		ShowBg.spriteName = "mm20";
		// preTime equal to curTime means today's reward is already taken, so the button
		// shows its claimed sprite.
		if(InitNetWork.preTime[0]==InitNetWork.curTime[0]&&InitNetWork.preTime[1]==InitNetWork.curTime[1]&&InitNetWork.preTime[2]==InitNetWork.curTime[2]){
			sprite.spriteName = "mm31";	
		}else{
			sprite.spriteName = "mm3";	
		}	
	}
	
	/// <summary>
	/// Each slot is coloured by comparing its index with GetTimes. A slot is highlighted if it is
	/// the next to claim (GetTimes==i and not claimed today) or the one just claimed today
	/// (GetTimes-1==i). For example, with GetTimes=2 and GetDay equal to today, slot 1 is
	/// highlighted; with GetDay on an earlier day, slot 2 is. Slot 4 stays highlighted once the
	/// streak reaches five.
	/// </summary>
	public void Init(){
		for(int i=0;i<ShowDailyObject.Length;i++){
			UISprite[] sprites = ShowDailyObject[i].GetComponentsInChildren<UISprite>();
			foreach(UISprite sprite in sprites){
				if(i==4 && InitNetWork.GetTimes>=5){
					if(sprite.name == "Day"){
						sprite.spriteName = "mm182";
					}
					if(sprite.name=="SelectBg"){
						sprite.spriteName = "mm6";
					}
				}else if((InitNetWork.GetTimes==i && InitNetWork.GetDay!=InitNetWork.curTime[2])
					||(InitNetWork.GetTimes-1==i && InitNetWork.GetDay==InitNetWork.curTime[2])){
					if(sprite.name == "Day"){
						sprite.spriteName = "mm18";
					}
					if(sprite.name=="SelectBg"){
						sprite.spriteName = "mm6";
					}
				}else{
					if(sprite.name == "Day"){
						sprite.spriteName = DailyBgName[i];
					}
					if(sprite.name=="SelectBg"){
						sprite.spriteName = "mm7";
					}
				}
				// The check mark shows on every slot below GetTimes, except the last slot, which
				// shows it only on the day it was claimed.
				if(sprite.name=="GetOK"){					
					if(InitNetWork.GetTimes>i&&i==4){
						if(InitNetWork.GetDay==InitNetWork.curTime[2]){
							sprite.enabled=true;
						}else{
							sprite.enabled=false;
						}
					}else if(InitNetWork.GetTimes>i){
						sprite.enabled=true;
					}else{
						sprite.enabled=false;
					}
				}
				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
			
		if(InitNetWork.islinkok){
			if(InitNetWork.NoNetWork){
				TweenColor tweencolor = ButtonGet.GetComponentInChildren<TweenColor>();
				if(tweencolor!=null){
					tweencolor.from = Color.gray;
					tweencolor.to = Color.gray;
				}
			}else if(InitNetWork.preTime[0]==InitNetWork.curTime[0]&&InitNetWork.preTime[1]==InitNetWork.curTime[1]&&InitNetWork.preTime[2]==InitNetWork.curTime[2]){
				// Seconds left are one day (86400) minus NetWorkTime and GameTime, shown as
				// hh:mm:ss. For example, if those two sum to 82800, Sec is 3600 and the label
				// reads 01:00:00.
				int Sec = (int)(86400f - InitNetWork.NetWorkTime - InitNetWork.GameTime);
				int hour = Sec/3600;
				int minute = (Sec%3600)/60;
				int second = Sec%60;
				TimeShow.text = CTools.getNumString(hour.ToString(),2)+":"+
					CTools.getNumString(minute.ToString(),2)+":"+CTools.getNumString(second.ToString(),2);
			}
		}
	}
	
	void OnClosedDaily(){
		GameManager.isGameDialog=false;
						
        // When GiftIndex is 2, the gift dialog opens next and the dialog flag stays set, so the
        // game stays paused. Otherwise play resumes.
        if(RewardControler.GiftIndex == 2){
			gui.ShowGift();
			
			GameManager.isGameDialog = true;
         }else{
			 GameManager.isGameDialog=false;
	         GameManager.isGamePause=false;
		}
		Destroy(this.gameObject);
	}
	
	private void SureBuy(string showtext,string functionName){
		// The shared IsSureBuy flag allows only one confirm dialog at a time. The dialog calls
		// functionName back on this object.
		if(GameChargeControler.IsSureBuy)
			return;				
		GameChargeControler.IsSureBuy=true;
		GameObject m_SureObject;
		
		m_SureObject=gui.SureDialog();
		DialogText dialogScript=m_SureObject.GetComponent<DialogText>();
		dialogScript.textlabel.text=showtext;
		dialogScript.functionName=functionName;
		
		dialogScript.target=this.gameObject;	
		dialogScript.DilaTextType=-1;
	}
	
	void OnGetDolds(){
		{	
			if(InitNetWork.NoNetWork){
				SureBuy("网络异常，请联网再试！",string.Empty);
				return;
			}
			// Acts only when today's reward has not been taken. sameMonth is read before preTime
			// is overwritten with today's date just below.
			if(!(InitNetWork.preTime[0]==InitNetWork.curTime[0]&&InitNetWork.preTime[1]==InitNetWork.curTime[1]&&InitNetWork.preTime[2]==InitNetWork.curTime[2])){
				bool sameMonth = InitNetWork.preTime[0]==InitNetWork.curTime[0]&&InitNetWork.preTime[1]==InitNetWork.curTime[1];
				UISprite sprite = ButtonGet.GetComponentInChildren<UISprite>();
				sprite.spriteName = "mm31";
				
				for(int i=0;i<InitNetWork.preTime.Length;i++){
					InitNetWork.preTime[i]=InitNetWork.curTime[i];
				}
				// On the first of a month, DataLogic decides whether yesterday was the previous
				// month's last day. On other days the streak grows only if the last claim was
				// yesterday in the same month; for example, GetDay 14 and today 15 takes GetTimes
				// from 3 to 4. Any other gap restarts at 1.
				if(InitNetWork.curTime[2]==1){
					DataLogic();
				}else if(sameMonth && InitNetWork.GetDay+1 == InitNetWork.curTime[2]){
					InitNetWork.GetTimes++;
				}else{
					InitNetWork.GetTimes = 1;
				}
				if(InitNetWork.GetTimes >= 5){
					GlobalGameDate.DiamondCount+=200;
					GlobalGameDate.FireCount++;
					GlobalGameDate.FireDiskCount++;
					GlobalGameDate.StoneCount++;
				}else if(InitNetWork.GetTimes == 4){
					GlobalGameDate.IceDiskCount++;
					GlobalGameDate.FireDiskCount++;
					GlobalGameDate.StoneCount++;
				}else if(InitNetWork.GetTimes == 3){
					GlobalGameDate.IceDiskCount++;
					GlobalGameDate.FireDiskCount++;
				}else if(InitNetWork.GetTimes == 2){
					GlobalGameDate.DiamondCount+=20;
					GlobalGameDate.IceDiskCount++;
				}else if(InitNetWork.GetTimes == 1){
					GlobalGameDate.DiamondCount+=20;
				}
				// Score adds 10 per streak step, capped at 50 from step five on.
				GameScoreControler.DailyGetScore += InitNetWork.GetTimes>=5?50:InitNetWork.GetTimes*10;
				GlobalGameDate.SaveGameDate(string.Empty);
				
				// GetDay, the streak, the score and preTime are all saved after the new values are
				// set, so a restart sees today as claimed.
				InitNetWork.GetDay = InitNetWork.curTime[2];
				PlayerPrefsX.SetInt(GameScoreControler.DailyGetScoreName,GameScoreControler.DailyGetScore);
				PlayerPrefsX.SetInt(InitNetWork.SaveGetDay,InitNetWork.GetDay);
				PlayerPrefsX.SetInt(InitNetWork.GetGoldTimes,InitNetWork.GetTimes);
				PlayerPrefsX.SetIntArray(InitNetWork.SaveTime,InitNetWork.preTime);
				Init();
			}
		}
	}
	
	/// <summary>
	/// Runs on the first of the month, with curTime[1] being the current month. March follows
	/// February, which needs 28, or 29 in years divisible by 4. The listed months follow 31-day
	/// months, and the others follow 30-day months.
	/// </summary>
	void DataLogic(){
		if(InitNetWork.curTime[1]==3){
			if(((InitNetWork.curTime[0]%4)!=0 && InitNetWork.GetDay==28)||
				(InitNetWork.curTime[0]%4==0 && InitNetWork.GetDay==29)){
				InitNetWork.GetTimes++;
			}else{
				InitNetWork.GetTimes=1;
			}
		}else if(InitNetWork.curTime[1]==2 || InitNetWork.curTime[1]==4 || InitNetWork.curTime[1]==6 
			|| InitNetWork.curTime[1]==8 || InitNetWork.curTime[1]==9 || InitNetWork.curTime[1]==11 || InitNetWork.curTime[1]==1){
			if(InitNetWork.GetDay==31){
				InitNetWork.GetTimes++;
			}else{
				InitNetWork.GetTimes=1;
			}
		}else{
			if(InitNetWork.GetDay==30){
				InitNetWork.GetTimes++;
			}else{
				InitNetWork.GetTimes=1;
			}
		}
	}
}
