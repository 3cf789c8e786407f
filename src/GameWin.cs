/*
 * Drives a Spine SkeletonAnimation for a win or lose display. Start picks a skin, and setWinState
 * or setLoseState plays a one-shot clip. Update then watches for that clip to end, switches to the
 * looping follow-up clip and sets IsPlayOver.
 */
using UnityEngine;

public class GameWin : MonoBehaviour
{
    private const int STATE_NORMAL = 0;
    private const int STATE_SHOW = 1;
    public string anim_win ="animation";
    public string anim_winok = "animation";
    public string anim_lose = "animation";
    public string anim_loseok = "animation";

    public int GameWinType;

    public SkeletonAnimation skeletonAnimation;
    int state = 0;
    string curAnimName;
    public bool IsPlayOver;

    void Start()
    {
        InitSkin();
    }

    /// <summary>
    /// Type 1 uses the player's force index plus one: force 0 gives "skin1", or "skin1_A" when
    /// PlayerSelectForce2 is set. Other types use "skin1". A skin not found in the skeleton data
    /// leaves the current skin in place.
    /// </summary>
    void InitSkin()
    {
        if(GameWinType == 1)
        {

            if (GameManager.PlayerSelectForce2)
            {
                if (skeletonAnimation.skeleton.data.FindSkin("skin" + (GameManager.PlayerSelectForce + 1) + "_A") != null)
                {
                    skeletonAnimation.skeleton.SetSkin("skin" + (GameManager.PlayerSelectForce + 1) + "_A");
                }
            }
            else {
                if (skeletonAnimation.skeleton.data.FindSkin("skin" + (GameManager.PlayerSelectForce + 1)) != null)
                {
                    skeletonAnimation.skeleton.SetSkin("skin" + (GameManager.PlayerSelectForce + 1));
                }
            }

        }else
        {
            if (skeletonAnimation.skeleton.data.FindSkin("skin1") != null)
            {
                skeletonAnimation.skeleton.SetSkin("skin1");
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case STATE_NORMAL: ai_normal(); break;
            case STATE_SHOW: ai_show(); break;
        }
    }

    void ai_normal()
    {
        if (testPlayerOver())
        {
            IsPlayOver = true;

        }

    }

    /// <summary>
    /// When a one-shot clip finishes, the lose clip leads to anim_loseok and any other clip to
    /// anim_winok. Both loop, in the normal state.
    /// </summary>
    void ai_show()
    {
        if (testPlayerOver())
        {
            IsPlayOver = true;
            if (curAnimName == anim_lose)
            {
                setAnimation(STATE_NORMAL,anim_loseok, true);

            }
            else
            {
                setAnimation(STATE_NORMAL,anim_winok, true);

            }
        }
    }

    public void setLoseState()
    {
        IsPlayOver = false;
        setAnimation(STATE_SHOW,anim_lose, false);
    }

    public void setWinState()
    {
        IsPlayOver = false;
        setAnimation(STATE_SHOW,anim_win, false);
    }

    public void setNorState()
    {
        IsPlayOver = false;
        setAnimation(STATE_NORMAL, anim_win, false);
    }

    /// <summary>
    /// Resetting to the setup pose first stops bones keyed only by the previous clip from carrying
    /// their pose into the new one.
    /// </summary>
    public void setAnimation(int curstate, string animName, bool loop)
    {
        state = curstate;
        curAnimName = animName;
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.state.SetAnimation(0, animName, loop);
    }

    /// <summary>
    /// Reports done when track 0 is empty, or when it is playing curAnimName and reports complete.
    /// </summary>
    bool testPlayerOver()
    {
        if (skeletonAnimation.state.GetCurrent(0) == null)
        {
            return true;

        }
        if (skeletonAnimation.state.GetCurrent(0).Animation.Name == curAnimName && skeletonAnimation.state.GetCurrent(0).IsComplete())
        {
            return true;
        }
        return false;

    }


}
