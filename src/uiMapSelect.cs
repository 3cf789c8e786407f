/*
 * Drives a map-select screen with three chapter buttons, gold and score labels and a shop button.
 * The Start coroutine stores chapters two and three as unlocked (BigLevelUnLock 2) when the
 * previous chapter's CurLockLevel is 11, locks the buttons of the rest, and waits three
 * end-of-frame yields before applying press states and setting ShowChange. Update then refreshes
 * the score, disables child buttons while a dialog is open, and for a CurLockLevel of 10 starts
 * the lock-to-unlock animation, writes 11, and stores BigLevelUnLock 2 once the button is back in
 * its normal state. The click handlers open unlocked chapters, animate a pending unlock (value 1),
 * or show a message dialog.
 */
using UnityEngine;
using System.Collections;
using Common.gui;
using System.Collections.Generic;

public class uiMapSelect : MonoBehaviour
{
    public UIAnimationLockButton uibutton1;
    public UIAnimationLockButton uibutton2;
    public UIAnimationLockButton uibutton3;

    public UILabel GoldsShow;
    public UILabel ScoreShow;

    public UIImageButton ShopButton;
    public UISprite ShopButtonBg;

    private bool ispress2 = false;
    private bool ispress3 = false;

    private bool ShowChange = false;
    // Use this for initialization

    GUIControler gui;
    IEnumerator Start()
    {
        InitLanguage();
        gui = GameObject.Find("GameUI").GetComponent<GUIControler>();

        GoldsShow.text = GlobalGameDate.DiamondCount.ToString();
        // 11 is the value Update writes when it starts the unlock animation, so on later visits
        // the next chapter is stored as unlocked even if that animation never finished.
        if (BigMapControler.CurLockLevel[0]==11)
        {
            BigMapControler.BigLevelUnLock[1]=2;
        }

        if (BigMapControler.CurLockLevel[1]==11)
        {
            BigMapControler.BigLevelUnLock[2]=2;
        }

        if (BigMapControler.BigLevelUnLock[1] != 2)
        {
            uibutton2.isLock = true;
        }
        else
        {
            uibutton2.isLock = false;
        }

        if (BigMapControler.BigLevelUnLock[2] != 2)
        {
            uibutton3.isLock = true;
        }
        else
        {
            uibutton3.isLock = false;
        }
        // ShowChange stays false through these three waits, so Update cannot start an unlock
        // animation before the buttons have had their press state applied.
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        uibutton1.setPressState();
        uibutton2.setPressState();
        uibutton3.setPressState();
        ShowChange = true;
    }
    private void InitLanguage()
    {
        // The shop button uses fixed sprite names: hover and pressed share bigmapshop2, normal and
        // disabled bigmapshop1.
        ShopButton.normalSprite = "bigmapshop1";
        ShopButton.hoverSprite = "bigmapshop2";
        ShopButton.pressedSprite = "bigmapshop2";

        ShopButton.disabledSprite = "bigmapshop1";

        ShopButtonBg.spriteName = "bigmapshop1";
    }
    void UpdateButton(bool isok)
    {
        ButtonMessage[] bms = gameObject.GetComponentsInChildren<ButtonMessage>();
        for (int i = 0; i < bms.Length; i++)
        {
            bms[i].SetCanOnClick(isok);
        }
        UIButtonMessage[] bms1 = gameObject.GetComponentsInChildren<UIButtonMessage>();
        for (int i = 0; i < bms1.Length; i++)
        {
            bms1[i].SetCanOnClick(isok);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Shows remaining score, earned minus spent; 120 earned and 45 used shows 75.
        ScoreShow.text = (GlobalGameDate.ScoreCount-GlobalGameDate.ScoreUsedCount).ToString();
        // Runs every frame, so buttons re-enable on the first frame after isGameDialog is cleared.
        UpdateButton(!GameManager.isGameDialog);
        // Writing 11 makes this fire once; ispress2 then stores BigLevelUnLock[1] as 2 on the
        // first frame the button is back in its normal state.
        if (ShowChange&&BigMapControler.CurLockLevel[0] == 10 && uibutton2.IsStateNormal())
        {
            BigMapControler.CurLockLevel[0] = 11;
            ispress2 = true;
            uibutton2.setLockToUnlockState();
        }

        if (ShowChange && BigMapControler.CurLockLevel[1] == 10 && uibutton3.IsStateNormal())
        {
            BigMapControler.CurLockLevel[1] = 11;
            ispress3 = true;
            uibutton3.setLockToUnlockState();
        }

        if (ispress2 && uibutton2.IsStateNormal())
        {
            BigMapControler.BigLevelUnLock[1] = 2;
        }

        if (ispress3 && uibutton3.IsStateNormal())
        {
            BigMapControler.BigLevelUnLock[2] = 2;
        }
    }

    void UIButton1Click(GameObject pressObject)
    {
        if (GameManager.isGameDialog)
            return;
        uibutton1.OnPress(pressObject);
    }

    void UIButton2Click(GameObject pressObject)
    {
        if (GameManager.isGameDialog)
            return;
        // 2 opens the chapter, 1 plays the unlock animation and lets Update store 2 once it ends,
        // and any other value shows the locked message.
        if (BigMapControler.BigLevelUnLock[1] == 2)
        {
            uibutton2.OnPress(pressObject);
        }
        else if (BigMapControler.BigLevelUnLock[1] == 1)
        {
            ispress2 = true;
            uibutton2.setLockToUnlockState();
        }else
        {
            NotMoney("第一章の第3ステージをクリアしてからアンロック");
        }

    }

    void UIButton3Click(GameObject pressObject)
    {
        if (GameManager.isGameDialog)
            return;
        if (BigMapControler.BigLevelUnLock[2] == 2)
        {
            uibutton3.OnPress(pressObject);
        }
        else if (BigMapControler.BigLevelUnLock[2] == 1)
        {
            ispress3 = true;
            uibutton3.setLockToUnlockState();
        }
        else
        {
            NotMoney("第一章の第3ステージをクリアしてからアンロック");
        }
    }
    private void NotMoney(string showtext)
    {
        if (GameManager.isGameDialog)
            return;
        // Setting the flag before building the dialog blocks a second dialog and, through
        // UpdateButton, all child buttons until it is cleared.
        GameManager.isGameDialog = true;
        GameObject tempObj = gui.SureDialog();
        DialogText tempDT = tempObj.GetComponent<DialogText>();
        tempDT.textlabel.text = showtext;
        tempDT.DilaTextType = -1;
    }
}
