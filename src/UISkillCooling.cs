using UnityEngine;

public class UISkillCooling : MonoBehaviour
{
    public int skillindex;
    public float now_time;
    public UIMoneyControler AnimationMoney;

    public void setVisible(bool visible)
    {
    }
}
