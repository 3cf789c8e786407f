using UnityEngine;

/// <summary>A button drawn by a Spine animation: loops normal; a press plays once, then normal again.</summary>
public class UIAnimationButton : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;

    public string anim_normal = "Normal";
    public string anim_press = "Press";

    private bool isPress = false;

    void Update()
    {
        if (isPress && skeletonAnimation.state.GetCurrent(0).IsComplete())
        {
            setNormalState();
        }
    }

    public void setNormalState()
    {
        isPress = false;
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, anim_normal, true);
    }

    public void setPressState()
    {
        isPress = true;
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, anim_press, false);
    }
}
