/*
 * Shows a gold pile as a Spine animation in one of two states, empty or full, which other code
 * switches by calling setempty or setfull. setAnimation records the state and animation name and
 * restarts track 0. Each frame, Update runs the handler for the current state unless the game is
 * paused, a script is running or teaching is active. setAnimation relies on the SkeletonAnimation
 * component that Start fetches, so Start must run before it.
 */
using UnityEngine;
public class GoldAI : MonoBehaviour
{
    
    public const int STATE_EMPTY = 0;
    public const int STATE_FULL = 1;
    public int froceID; // 0 means player 1 means ai;

    public int GoldID;



    private SkeletonAnimation skeletonAnimation;
    public string anim_empty = "empty";
    public string anim_full = "gold";


    /// <summary>
    /// Holds STATE_EMPTY or STATE_FULL and selects the handler that Update runs each frame.
    /// </summary>
    private int state;
    private string curAnimName;
    public bool goldisfull;

    public int PeasantNum = 0;


    public GameObject mapShow ;
    public  GameObject uimap;


    void Start()
    {
 
        uimap = Instantiate(mapShow) as GameObject;

        skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();
        setAnimation(STATE_EMPTY, anim_empty, true);
        goldisfull = false;

        PeasantNum = 0;

        
    }

    void Update()
    {
        if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
        {//游戏暂停或正在执行求助脚本时不执行
            return;
        }

        switch (state)
        {
            case STATE_EMPTY:
                ai_empty();
                break;
            case STATE_FULL:
                ai_full();
                break;

            default:
                break;
        }
    }

    private void ai_empty()
    {

    }

    private void ai_full()
    {
        timecontrol += Time.deltaTime;
        // The timer keeps growing every frame, and it resets to zero only once track 0 has
        // completed its animation and more than 10 seconds have passed.
        if (testPlayerOver()&&timecontrol>10)
        {
            timecontrol = 0;
        }
    }

    public void setempty()
    {
        goldisfull = false;
        setAnimation(STATE_EMPTY, anim_empty, true);
    }


    public void setfull()
    {
        goldisfull = true;
        setAnimation(STATE_FULL, anim_full, true);

    
    }

    private float timecontrol = 0;



    /// <summary>
    /// 设置动画
    /// </summary>
    public void setAnimation(int curstate, string animName, bool loop)
    {
        state = curstate;
        curAnimName = animName;
        // Resetting to the setup pose keeps bone positions left by the previous animation from
        // carrying over.
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, animName, loop);
    }
    /// <summary>
    /// 测试建筑是否完成此次动画
    /// </summary>
    /// <returns></returns>
    private bool testPlayerOver()
    {
		// Checking the name means a completed animation other than the last one set here does not
		// count.
		if (skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName && skeletonAnimation.state.GetCurrent(0).IsComplete())
        {
            return true;
        }
        return false;
    }

}
