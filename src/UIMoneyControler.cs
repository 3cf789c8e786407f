using UnityEngine;

public class UIMoneyControler : MonoBehaviour
{
    public string NormalAnim;
    public bool StartShow = true;

    public void setPressState(string animName)
    {
    }
}
