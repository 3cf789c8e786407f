using UnityEngine;

public class UIAnimationLockButton : MonoBehaviour
{
    public bool isLock;

    public bool IsStateNormal()
    {
        return true;
    }

    public void setPressState()
    {
    }

    public void setLockToUnlockState()
    {
    }

    public void OnPress(GameObject pressObject)
    {
    }
}
