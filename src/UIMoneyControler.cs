/*
 * Start loops NormalAnim, and setPressState plays a one-shot while isPress is set. Update polls
 * until that one-shot ends, then setNormalState brings back the loop and sets the renderer's
 * visibility from IsShow.
 */
using UnityEngine;

/// <summary>
/// A price or money animation: it loops NormalAnim; setPressState plays another animation once and
/// then goes back. Hidden while StartShow is false or there is no NormalAnim, except while a press
/// plays.
/// </summary>
public class UIMoneyControler : MonoBehaviour
{
    public string NormalAnim;
    public bool StartShow = true;

    /// <summary>
    /// Fetched on the first setAnimation call; if the object has no SkeletonAnimation, every
    /// animation call does nothing.
    /// </summary>
    private SkeletonAnimation skeletonAnimation;
    private string curAnimName;
    private bool isPress;

    void Start()
    {
        setNormalState();
    }

    void Update()
    {
        if (isPress && testPlayerOver())
        {
            setNormalState();
        }
    }

    public bool IsShow()
    {
        return isPress || (StartShow && !string.IsNullOrEmpty(NormalAnim));
    }

    private void setNormalState()
    {
        isPress = false;
        // isPress was just cleared, so only StartShow and NormalAnim count here; with StartShow
        // false, ending a press hides the renderer.
        if (IsShow())
        {
            setAnimation(NormalAnim, true);
        }
        if (renderer != null)
        {
            renderer.enabled = IsShow();
        }
    }

    public void setPressState(string animName)
    {
        isPress = true;
        if (renderer != null)
        {
            renderer.enabled = true;
        }
        setAnimation(animName, false);
    }

    private void setAnimation(string animName, bool loop)
    {
        curAnimName = animName;
        if (skeletonAnimation == null)
        {
            skeletonAnimation = GetComponent<SkeletonAnimation>();
        }
        if (skeletonAnimation != null)
        {
            skeletonAnimation.skeleton.SetToSetupPose();
            skeletonAnimation.state.SetAnimation(0, animName, loop);
        }
    }

    private bool testPlayerOver()
    {
        if (skeletonAnimation == null || skeletonAnimation.state.GetCurrent(0) == null)
        {
            // With no skeleton or no track 0 entry, the press counts as over, so isPress cannot
            // stay true.
            return true;
        }
        return skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName && skeletonAnimation.state.GetCurrent(0).IsComplete();
    }
}
