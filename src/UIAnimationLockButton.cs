using UnityEngine;

/// <summary>
/// A button drawn by a Spine animation (chapter and shop buttons): loops its normal (or locked)
/// animation, plays press once on a tap and the unlock animation once when it is unlocked. After a
/// press that came from OnPress it sends functionName to the object named TargetName.
/// </summary>
public class UIAnimationLockButton : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;

    public string anim_normal = "Normal";
    public string anim_lock = "Lock";
    public string anim_press = "Press";
    public string anim_unlock = "Unlock";

    public bool isLock;

    public string TargetName = "GameUI";
    public string functionName;

    private const int STATE_NORMAL = 0;
    private const int STATE_PRESS = 1;
    private const int STATE_UNLOCK = 2;

    private int state;
    private string curAnimName;
    private bool isSend = false;
    private GameObject PressObject;

    void Start()
    {
        setNormalState();
    }

    void Update()
    {
        // Press and unlock play once, then the button goes back to its normal loop.
        if (state != STATE_NORMAL && testPlayerOver())
        {
            setNormalState();
            if (isSend)
            {
                isSend = false;
                Send();
            }
        }
    }

    public bool IsStateNormal()
    {
        return state == STATE_NORMAL;
    }

    void setNormalState()
    {
        setAnimation(STATE_NORMAL, isLock ? anim_lock : anim_normal, true);
    }

    public void setPressState()
    {
        setAnimation(STATE_PRESS, anim_press, false);
    }

    public void setLockToUnlockState()
    {
        isLock = false;
        setAnimation(STATE_UNLOCK, anim_unlock, false);
    }

    public void OnPress(GameObject pressObject)
    {
        PressObject = pressObject;
        isSend = true;
        setPressState();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName))
        {
            return;
        }
        GameObject target = GameObject.Find(TargetName);
        target.SendMessage(functionName, PressObject, SendMessageOptions.DontRequireReceiver);
    }

    void setAnimation(int curstate, string animName, bool loop)
    {
        state = curstate;
        curAnimName = animName;
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, animName, loop);
    }

    private bool testPlayerOver()
    {
        return skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName
            && skeletonAnimation.state.GetCurrent(0).IsComplete();
    }
}
