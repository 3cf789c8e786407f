using UnityEngine;

public class UIAnimationButton : MonoBehaviour
{
    public void setNormalState()
    {
    }

    public void setPressState()
    {
    }
}
