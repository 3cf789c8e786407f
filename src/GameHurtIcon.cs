/*
 * Runs a skeleton animation on the same object through a small per-frame state machine (stand,
 * show, die), starting from an animation picked by HurtID. The object is deactivated once a
 * countdown runs out or a one-shot animation finishes. Start and OnEnable both pick the opening
 * animation through setAnimation, which records the state and animation name that testPlayerOver
 * later checks against track 0. For HurtID 5 it finds two child sprites and draws an HP bar from
 * curHp/maxHp each frame. For HurtID 0 it applies a skin chosen by IconID in Start and again every
 * frame.
 */
using UnityEngine;

public class GameHurtIcon : MonoBehaviour {
	
	/// <summary>
	/// State codes that Update dispatches on; only setAnimation changes state.
	/// </summary>
	private const int STATE_STAND = 0;
	private const int STATE_SHOW = 1;
	private const int STATE_DIE = 2;	
	private SkeletonAnimation skeletonAnimation;
	
	private int state = 0;
	/// <summary>
	/// Name of the last animation set; testPlayerOver counts an animation as finished only when
	/// track 0 still plays this name and it has completed.
	/// </summary>
	private string curAnimName = "";
	/// <summary>
	/// HurtID 1 picks a random stand animation, 5 uses the HP bar and show/die states, 3 also
	/// restores the parent EnemyAI skin when hidden, and 0 applies an IconID skin.
	/// </summary>
	public int HurtID = 0;
	public int IconID = 0;
	/// <summary>
	/// Seconds left before ai_stand hides the object; it only counts down while positive, so 0 or
	/// less means no timer.
	/// </summary>
	public float RunTime;
	
	public string anim_stand1 = "normal";
	public string anim_stand2 = "press";
	public string anim_stand3 = "press";
	
	public int curHp = 100;
	public int maxHp = 100;
	
	/// <summary>
	/// Found by InitHpSprite only for HurtID 5; while HpRedSprite is null, Update skips the HP bar.
	/// </summary>
	UISprite HpRedSprite = null;
	UISprite HpBlackSprite = null;
	
	void Start () {
		skeletonAnimation = GetComponent<SkeletonAnimation>();
		// Random.Range with int arguments excludes the upper bound, so rand is 0, 1 or 2, giving
		// each stand animation a one-in-three chance.
		if (HurtID == 1 ) {
			int rand = Random.Range(0,3);
			switch(rand) {
			case 0:
				setAnimation(STATE_STAND,anim_stand1,true);
				break;
			case 1:
				setAnimation(STATE_STAND,anim_stand2,true);
				break;
			case 2:
				setAnimation(STATE_STAND,anim_stand3,true);
				break;
			}			
		}else if(HurtID == 5 ) {
			// HurtID 5 starts at full health, locates the bar sprites before setHPVisible
			// dereferences them, hides the bar and loops anim_stand2 in STATE_SHOW.
			curHp = maxHp;
			UISprite[] HpSprite = GetComponentsInChildren<UISprite>();
			InitHpSprite(HpSprite);
			setHPVisible(false);
			setAnimation(STATE_SHOW,anim_stand2,true);
		} else {
			setAnimation(STATE_STAND,anim_stand1,true);
		}
		
		if ( HurtID == 0 ) {
			InitSkin();
		}
	}
	
	void InitSkin()
	{
		// With no component or no current skin, the skeleton is left unchanged.
		if (skeletonAnimation == null || skeletonAnimation.skeleton.skin == null)
				return;
		// Maps IconID 1 to 6 to a skin name, for example 3 selects "skin2"; other IDs change
		// nothing. A skin is set only when it differs and exists in the skeleton data, then the
		// setup pose is reapplied so the new attachments show.
		switch(IconID)
		{
			case 1:
			if (skeletonAnimation.skeleton.skin.name != "skin5") 
			{
				if (skeletonAnimation.skeleton.data.FindSkin("skin5") != null)
				{
					skeletonAnimation.skeleton.SetSkin("skin5");
                    skeletonAnimation.skeleton.SetToSetupPose();
				}
			}
			break;
			case 2:
			if (skeletonAnimation.skeleton.skin.name != "skin4") 
			{
				if (skeletonAnimation.skeleton.data.FindSkin("skin4") != null)
				{
					skeletonAnimation.skeleton.SetSkin("skin4");
                    skeletonAnimation.skeleton.SetToSetupPose();
				}
			}
			break;
			case 3:
			if (skeletonAnimation.skeleton.skin.name != "skin2") 
			{
				if (skeletonAnimation.skeleton.data.FindSkin("skin2") != null)
				{
					skeletonAnimation.skeleton.SetSkin("skin2");
                    skeletonAnimation.skeleton.SetToSetupPose();
				}
			}
			break;
			case 4:
			if (skeletonAnimation.skeleton.skin.name != "skin3") 
			{
				if (skeletonAnimation.skeleton.data.FindSkin("skin3") != null)
				{
					skeletonAnimation.skeleton.SetSkin("skin3");
                    skeletonAnimation.skeleton.SetToSetupPose();
				}
			}
			break;
			case 5:
			if (skeletonAnimation.skeleton.skin.name != "skin1") 
			{
				if (skeletonAnimation.skeleton.data.FindSkin("skin1") != null)
				{
					skeletonAnimation.skeleton.SetSkin("skin1");
                    skeletonAnimation.skeleton.SetToSetupPose();
				}
			}
			break;
			case 6:
			if (skeletonAnimation.skeleton.skin.name != "skin6") 
			{
				if (skeletonAnimation.skeleton.data.FindSkin("skin6") != null)
				{
					skeletonAnimation.skeleton.SetSkin("skin6");
                    skeletonAnimation.skeleton.SetToSetupPose();
				}
			}
			break;
		}
	}
	
	public void setHPVisible(bool isTrue)
	{
		// Requires InitHpSprite to have found both sprites.
		HpRedSprite.gameObject.active = isTrue;
		HpBlackSprite.gameObject.active = isTrue;
	}
	
	public void AddHP(int hp)
	{
		// Clamps to 0..maxHp: from 90 with maxHp 100, AddHP(30) gives 120 and then 100, and
		// AddHP(-150) gives -60 and then 0.
		curHp += hp;
		if (curHp >= maxHp)
		{
			curHp = maxHp;
		}
		if (curHp <= 0)
		{
			curHp = 0;
		}
	}
	
	void InitHpSprite(UISprite[] HpSprite)
	{
		if (HpSprite != null)
		{
			// If several children share a name, the last one in the array wins.
			foreach(UISprite child in HpSprite)
			{
				if (child.name == "Background1")
				{
					HpBlackSprite = child;
				}
				else if (child.name == "HP1")
				{
					HpRedSprite = child;
				}
			}
		}
	}
	
	void OnEnable () { 
		// On first activation OnEnable runs before Start, while skeletonAnimation is still null,
		// so Start makes the first choice and later reactivations restart the animation here.
		if (skeletonAnimation == null) return;
		if (HurtID == 1 ) {
			int rand = Random.Range(0,3);
			switch(rand) {
			case 0:
				setAnimation(STATE_STAND,anim_stand1,true);
				break;
			case 1:
				setAnimation(STATE_STAND,anim_stand2,true);
				break;
			case 2:
				setAnimation(STATE_STAND,anim_stand3,true);
				break;
			}			
		}else if(HurtID == 5 ) {
			curHp = maxHp;
			setAnimation(STATE_SHOW,anim_stand2,true);
		} else {
			setAnimation(STATE_STAND,anim_stand1,true);
		}
	}
	
	void Update () {
		
		// Only x is tested, so an object left or right of the screen stops updating and drawing
		// its skeleton whatever its y.
		Vector3 screenPos = Camera.mainCamera.WorldToScreenPoint(transform.position);
		if (screenPos.x >= 0 && screenPos.x <= Screen.width)
		{
			skeletonAnimation.isUpdata = true;
			skeletonAnimation.isUpdraw = true;
		}
		else
		{
			skeletonAnimation.isUpdata = false;
			skeletonAnimation.isUpdraw = false;
		}
		
		if ( HpRedSprite != null )
		{
			
			// Fill is a fraction, for example 25 of 100 gives 0.25; the float casts avoid integer
			// division yielding 0.
			if (gameObject.active && curHp > 0)
			{
				HpBlackSprite.enabled = true;
				float hp = (float)curHp / (float)maxHp;
				HpRedSprite.fillAmount = hp;
			}
			else
			{
				HpBlackSprite.enabled = false;
				HpRedSprite.fillAmount = 0;
			}
		}
		
		// InitSkin does nothing when the skin already matches, so calling it each frame only acts
		// after the skin changes.
		if ( HurtID == 0 ) {
            InitSkin();
		}
		
		switch(state) {
		case STATE_STAND:
			ai_stand();
			break;
		case STATE_SHOW:
			ai_show();
			break;
		case STATE_DIE:
			ai_die();
			break;
		}
	}
	
	void ai_stand () {
		// When the timer expires, HurtID 3 requires a parent with EnemyAI to restore its normal
		// skin before the object deactivates.
		if (RunTime > 0)
		{
			RunTime -= Time.deltaTime;
			if (RunTime <= 0)
			{
				if (HurtID == 3)
				{
					EnemyAI MyEnemyAI = transform.parent.gameObject.GetComponent<EnemyAI>();
					MyEnemyAI.SetSkinNormal();
				}
				gameObject.active = false;
			}
		}
		else if (HurtID != 5 && HurtID != 0)
		{
			// Without a timer, IDs other than 5 and 0 deactivate once their stand animation
			// completes.
			if (testPlayerOver()) {
				if (HurtID == 3)
				{
					EnemyAI MyEnemyAI = transform.parent.gameObject.GetComponent<EnemyAI>();
					MyEnemyAI.SetSkinNormal();
				}
				gameObject.active = false;
			}
		}
	}
	
	void ai_show () {
		// After anim_stand2 completes, the object switches to STATE_STAND with anim_stand1.
		if ( HurtID == 5 ) {
			if (testPlayerOver()) {
				setAnimation(STATE_STAND,anim_stand1,true);
			}
		}
	}
	
	void ai_die () {
		// After the die animation completes, the bar is hidden and the object deactivated.
		if ( HurtID == 5 ) {
			if (testPlayerOver()) {
				setHPVisible(false);
				gameObject.active = false;
			}
		}
	}
	
	/// <summary>
	/// Enters STATE_DIE playing anim_stand3.
	/// </summary>
	public void setdie () {
		setAnimation(STATE_DIE,anim_stand3,true);
	}
	
	public void setAnimation (int curstate,string animName, bool loop) {
		state = curstate;
		curAnimName = animName;
        // Resets bones to the setup pose before replacing track 0, so poses from the previous
        // animation do not carry over.
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0,animName,loop);
	}
	
	private bool testPlayerOver () {
		// An empty track 0 counts as finished.
		if (skeletonAnimation.state.GetCurrent(0) == null)
            return true;
		else if (skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName && skeletonAnimation.state.GetCurrent(0).IsComplete()) {
			return true;
		}
		return false;
	}
}
