using UnityEngine;

/// <summary>
/// A skill button of the battle: its cooldown (now_time seconds, counting down in game time) shown
/// by the child "Foreground" fill, its price animation, and its click, which goes to
/// PlayingGUIManager.ButtonClick on "GameRun_Group".
/// </summary>
public class UISkillCooling : MonoBehaviour
{
    public int skillindex;
    public float now_time;
    public UIMoneyControler AnimationMoney;

    private PlayingGUIManager playerManager;
    private UISprite foreground;

    void Start()
    {
        playerManager = GameObject.Find("GameRun_Group").GetComponent<PlayingGUIManager>();
        foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
        {
            if (sprite.gameObject.name == "Foreground")
            {
                foreground = sprite;
            }
        }
    }

    void Update()
    {
        if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning)
        {
            return;
        }
        if (now_time > 0)
        {
            now_time -= Time.deltaTime * EnemyAI.gamespeed;
            if (now_time <= 0)
            {
                now_time = 0;
            }
        }
        if (foreground != null && playerManager.max_maketime[skillindex] > 0)
        {
            foreground.fillAmount = now_time / playerManager.max_maketime[skillindex];
        }
    }

    void OnClick()
    {
        playerManager.gameObject.SendMessage("ButtonClick", gameObject);
    }

    public void setVisible(bool visible)
    {
        if (AnimationMoney != null && AnimationMoney.renderer != null)
        {
            AnimationMoney.renderer.enabled = visible && AnimationMoney.IsShow();
        }
    }
}
