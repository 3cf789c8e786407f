/*
 * Plays a looping Spine animation on a weather or scenery object, with ScenceType choosing which
 * named animations are used, and destroys the object once RunTime seconds have passed. The static
 * counters TreeRand, RainRand and DarkCloudRand are shared by every instance, so objects of the
 * same type started one after another step through the variants in turn. For type 0, Update also
 * draws a random variant each time the current track finishes. setAnimation records curAnimName,
 * which testPlayerOver compares with the playing track to decide whether the chosen animation has
 * completed.
 */
using System;
using Spine;
using UnityEngine;

public class WeatherSystemObject:MonoBehaviour
{
    
	private SkeletonAnimation skeletonAnimation;
 
	public string anim_stand1 = "animation";

	public string anim_stand2 = "animation-copy";

	public string anim_stand3 = "animation-copy2";

	public string anim_stand4 = "animation-copy3";

	public string anim_stand5 = "animation-copy4";

	private const int STATE_STAND		= 0;

	private int state;
    private string curAnimName;

    /// <summary>
    /// Shared by all instances and only reset by wrap-around; with TreeRand at 3 the next type-0
    /// object plays anim_stand4 and moves the counter to 4, the one after plays anim_stand5 and
    /// wraps it to 0.
    /// </summary>
    private static int TreeRand = 0;
    private static int RainRand = 0;
    private static int DarkCloudRand = 0;

    /// <summary>
    /// Compared against the whole numbers 0 to 3; any other value leaves Start without setting an
    /// animation.
    /// </summary>
    public float ScenceType = 0;//0 普通天气系统  1 下雨天气
    /// <summary>
    /// Read only for type 2: true forces anim_stand1, false takes the next dark-cloud variant from
    /// anim_stand2 to anim_stand4.
    /// </summary>
    public bool setState = false;
    /// <summary>
    /// Lifetime in seconds; with the default 0 the first Update destroys the object.
    /// </summary>
    public float RunTime = 0;
    private float RunTimeControl = 0;
	// Use this for initialization
	void Start()
	{
		// Must come before any setAnimation call, which uses skeletonAnimation directly.
		skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
        if (ScenceType==0)
        {
            switch (TreeRand)
            {
                case 0:
                    setAnimation(STATE_STAND, anim_stand1, true);
                    break;
                case 1:
                    setAnimation(STATE_STAND, anim_stand2, true);
                    break;
                case 2:
                    setAnimation(STATE_STAND, anim_stand3, true);
                    break;
                case 3:
                    setAnimation(STATE_STAND, anim_stand4, true);
                    break;
                case 4:
                    setAnimation(STATE_STAND, anim_stand5, true);
                    break;
            }
            TreeRand++;
            if (TreeRand > 4)
            {
                TreeRand = 0;
            }
        }
        else if (ScenceType == 1)
        {
            switch (RainRand)
            {
                case 0:
                    setAnimation(STATE_STAND, anim_stand1, true);
                    break;
                case 1:
                    setAnimation(STATE_STAND, anim_stand2, true);
                    break;
            }
            RainRand++;
            if (RainRand > 1)
            {
                RainRand = 0;
            }
        }
        else if (ScenceType==2)//总部乌云
        {    
            if (setState)
            {
                setAnimation(STATE_STAND,anim_stand1,true);
            }
            else
            {
                switch(DarkCloudRand)
                {
                    case 0:
                        setAnimation(STATE_STAND, anim_stand2, true);
                        break;
                    case 1:
                        setAnimation(STATE_STAND, anim_stand3, true);
                        break;
                   case 2:
                        setAnimation(STATE_STAND, anim_stand4, true);
                        break;
                }
                DarkCloudRand++;
                if (DarkCloudRand>2)
                {
                    DarkCloudRand = 0;
                }
            }
        }
        else if (ScenceType==3)//敌方总部
        {
            setAnimation(STATE_STAND, anim_stand1, true);
        }
	}
	 
	void Update()
	{
        RunTimeControl += Time.deltaTime;
        if (ScenceType == 0)
        {
            if (testPlayerOver())
            {
                // The integer overload of Range excludes its upper bound, so tRand is 0 to 4, one
                // value per variant.
                int tRand = UnityEngine.Random.Range(0, 5);
                switch (tRand)
                {
                    case 0:
                        setAnimation(STATE_STAND, anim_stand1, true);
                        break;
                    case 1:
                        setAnimation(STATE_STAND, anim_stand2, true);
                        break;
                    case 2:
                        setAnimation(STATE_STAND, anim_stand3, true);
                        break;
                    case 3:
                        setAnimation(STATE_STAND, anim_stand4, true);
                        break;
                    case 4:
                        setAnimation(STATE_STAND, anim_stand5, true);
                        break;
                }
            }
        }
        // RunTimeControl accumulates frame time from the first Update; once it reaches RunTime the
        // object is destroyed.
        if (RunTimeControl>=RunTime)
        {
            RunTimeControl = 0;
            Destroy(gameObject);
        }
	}
	
	public void setAnimation (int curstate, string animName, bool loop)
	{
		state = curstate;
        curAnimName = animName;

		// Resets bones and slots to the setup pose so nothing left over from the previous
		// animation shows in the new one on track 0.
		skeletonAnimation.skeleton.SetToSetupPose();
		skeletonAnimation.state.SetAnimation (0, animName, loop);
	}
	
	bool testPlayerOver ()
	{
		// An empty track counts as finished; a completed track counts only if it is the animation
		// last set here, so a different animation finishing is ignored.
		if (skeletonAnimation.state.GetCurrent(0) == null) {
			return true;
		}
		
        if (skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName&& skeletonAnimation.state.GetCurrent(0).IsComplete()) 
		{
			return true;	
		}
		return false;
	}
	
}
