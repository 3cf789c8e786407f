/*
 * A pickup in the battle scene, animated with a Spine SkeletonAnimation. It idles in Stand until
 * another script calls setdie, then plays Die. Once Die finishes, it credits ScenceGoldNum to the
 * player castle through initGame, as gold for type 0 or mana for type 1, triggers the matching HUD
 * animation and destroys itself.
 */
using UnityEngine;

public class ScenceGoldControler : MonoBehaviour {
	public string anim_stand		= "Stand";
	public string anim_die			= "Die";

	private const int STATE_STAND 	= 0;
	private const int STATE_DIE 	= 1;
	
	/// <summary>
	/// Holds STATE_STAND or STATE_DIE and selects which handler Update runs each frame.
	/// </summary>
	private int state;
	private string curAnimName;

	public int ScenceGoldType;
	
	public int ScenceGoldNum = 100;
	
	private SkeletonAnimation skeletonAnimation;
	
	private initGame init;
	
	void Start () 
	{
		init = Camera.mainCamera.GetComponent<initGame>();
		skeletonAnimation = gameObject.GetComponent< SkeletonAnimation > ();
		setAnimation ( STATE_STAND, anim_stand, true );
	}
	
	void Update () 
	{
		switch(state)
		{
			case STATE_STAND:
				ai_stand();
				break;

			case STATE_DIE:
				ai_die();
				break;
		}
	}
	
	void ai_stand()
	{
		
	}
	
	/// <summary>
	/// Polled every frame. The payout happens only once because the object is destroyed in the same
	/// call. A type other than 0 or 1 grants nothing, but the object is still destroyed.
	/// </summary>
	void ai_die()
	{
		if (testPlayerOver()) 
		{
			if (ScenceGoldType == 0)
			{
				init.playerCastle.playerGolds += ScenceGoldNum;
				init.GoldAnimation.setPressState("GetGold");
			}
			else if (ScenceGoldType == 1)
			{
				init.playerCastle.playerMp += ScenceGoldNum;
				init.MpAnimation.setPressState("GetMana");
			}
			
			
			
			Destroy(gameObject);
		}
	}
	
	public bool is_stand()
	{
		return state == STATE_STAND;
	}
	
	public void setdie()
	{
		setAnimation ( STATE_DIE, anim_die, true );
	}
	
	public void setAnimation ( int curstate, string animName, bool loop )
	{
		state = curstate;
		
		curAnimName = animName;
		// 动画设置		
		skeletonAnimation.skeleton.SetToSetupPose();	
		skeletonAnimation.state.SetAnimation( 0, animName, loop);	
	}
	
	/// <summary>
	/// True when track 0 is empty, or when its current entry is the animation last set and reports
	/// itself complete.
	/// </summary>
	bool testPlayerOver()
	{
		if( skeletonAnimation.state.GetCurrent( 0 ) == null )
			return true;	
		
		if( skeletonAnimation.state.GetCurrent( 0 ).Animation.Name == curAnimName && skeletonAnimation.state.GetCurrent( 0 ).IsComplete() )
			return true;
		
		return false;
	}
}
