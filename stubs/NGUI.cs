// Stand-in for NGUI 2.x (an outside Unity asset): widgets hold their text, sprite and colour; buttons
// send their message when clicked (the host sends OnClick, as a tap on the button would). No drawing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
    public Color hover = Color.white;
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
}

/// <summary>Sends functionName to target (its own object when unset) with its GameObject on a click.
/// This project's NGUI has SetCanOnClick: while false a click sends nothing.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    bool canOnClick = true;

    public void SetCanOnClick(bool can) { canOnClick = can; }

    void OnClick()
    {
        if (!canOnClick || string.IsNullOrEmpty(functionName)) return;
        (target ?? gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>A checkbox: a click checks it and sends functionName to eventReceiver, with current set to it.</summary>
public class UICheckbox : MonoBehaviour
{
    public static UICheckbox current;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public bool isChecked;

    /// <summary>Tells its receiver of its state once as it starts, as a click does.</summary>
    void Start() { Notify(); }

    void OnClick()
    {
        isChecked = true;
        Notify();
    }

    void Notify()
    {
        current = this;
        if (eventReceiver != null) eventReceiver.SendMessage(functionName, isChecked, SendMessageOptions.DontRequireReceiver);
        current = null;
    }
}

public class TweenColor : MonoBehaviour
{
    public Color from = Color.white, to = Color.white;
}
