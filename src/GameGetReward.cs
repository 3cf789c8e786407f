/*
 * Treasure chest driven by a Spine animation state machine. A press plays anim_press and returns
 * to anim_normal when it finishes. The die state plays anim_die, then opens the reward screen
 * through GUIControler.ShowGameReward and destroys the chest. Other code sets the static GetWardOK
 * to 1 to trigger die on the next Update. Start removes any chest whose name is paired with a
 * LevelUnLock entry of at least 1.
 */
using UnityEngine;

public class GameGetReward : MonoBehaviour {
	#region skin
	public SkeletonAnimation skeletonAnimation;
	
	public string anim_normal="Paopao";
	public string anim_press="Stand";
	public string anim_die="Stand2";
	
	
	private const int STATE_NORMAL=0;
	private const int STATE_PRESS=1;
	private const int STATE_DIE=2;
	
	private int state;
	private string curAnimName;
	
	#endregion
	private GUIControler gui;
	public static int GetWardOK=0;
	
	
	public  string TargetName;
	private GameObject target;
	public string functionName;
	
	private GameObject PressObject;
	
	// Use this for initialization
	void Start () {
		gui = GameObject.Find("GameUI").GetComponent<GUIControler>();	
		setAnimation(STATE_NORMAL,anim_normal,true);		
		
		// Since && binds tighter than ||, each line pairs one LevelUnLock entry with one chest
		// name.
		if(BigMapControler.LevelUnLock[0,4]>=1 && gameObject.name=="Baoxiang1"||
			BigMapControler.LevelUnLock[0,9]>=1 && gameObject.name=="Baoxiang2"||
			BigMapControler.LevelUnLock[1,2]>=1 && gameObject.name=="Baoxiang3"||
			BigMapControler.LevelUnLock[1,6]>=1 && gameObject.name=="Baoxiang4"||
			BigMapControler.LevelUnLock[1,9]>=1 && gameObject.name=="Baoxiang5"||
			BigMapControler.LevelUnLock[2,1]>=1 && gameObject.name=="Baoxiang6"||
			BigMapControler.LevelUnLock[2,5]>=1 && gameObject.name=="Baoxiang7"||
			BigMapControler.LevelUnLock[2,8]>=1 && gameObject.name=="Baoxiang8"){
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Being static, the flag is consumed by the first chest to reach Update, which also resets
		// it for the rest.
		if(GetWardOK ==1){
			GetWardOK = 0;
			setAnimation(STATE_DIE,anim_die,true);
		}
		switch(state){
		case STATE_NORMAL:
			ai_normal();
			break;
		case STATE_PRESS:
			ai_press();
			break;
		case STATE_DIE:
			ai_die();
			break;
		}
	}
	
	void Onclick(GameObject pressObject){
		PressObject = pressObject;
		if (state == STATE_NORMAL) {
			setAnimation (STATE_PRESS,anim_press,true);
		}
	}
	
	void ai_normal(){
	}
	void ai_press(){
		if (testPlayerOver ()) {
			setAnimation(STATE_NORMAL,anim_normal,true);
		}	
	}
	
	/// <summary>
	/// Waits for anim_die to finish before the reward screen opens.
	/// </summary>
	void ai_die(){
		if (testPlayerOver ()) {
			gui.ShowGameReward();
			Destroy(this.gameObject);
		}	
	}
	
	public void setNormalState(){
		setAnimation(STATE_NORMAL,anim_normal,true);
	}
	public void setPressState(){
		if (state == STATE_NORMAL) {
			setAnimation (STATE_PRESS,anim_press,true);
		}
	}
	
	public void setDieState(){
		if (state == STATE_NORMAL) {
			setAnimation (STATE_DIE,anim_die,true);
		}
	}
	
	/// <summary>
	/// Does nothing without a functionName. The target is looked up by name once and then reused,
	/// and it receives the last pressed object.
	/// </summary>
	void Send(){
		if(string.IsNullOrEmpty(functionName)){
			return;
		}
		if(target == null){
			target = GameObject.Find(TargetName);
		}
		target.SendMessage(functionName,PressObject,SendMessageOptions.DontRequireReceiver);			
	}
	
	public void setAnimation(int curstate,string animName,bool loop){
		state = curstate;
		curAnimName = animName;
		skeletonAnimation.skeleton.SetToSetupPose();
		skeletonAnimation.state.SetAnimation(0,animName,loop);
	}
	/// <summary>
	/// True when track 0 is empty or is playing curAnimName to completion. Any other animation on
	/// the track counts as not finished.
	/// </summary>
	private bool testPlayerOver(){
		if(skeletonAnimation.state.GetCurrent(0) == null)
		{
			return true;
		}
		if(skeletonAnimation.state.GetCurrent(0).Animation.Name==curAnimName
			&& skeletonAnimation.state.GetCurrent(0).IsComplete()){
			return true;
		}
		return false;
	}
}
