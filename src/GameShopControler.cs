/*
 * Runs a shop screen where six items are picked and then bought with the total from
 * GlobalGameDate.GetTotalDiamondCount. Start loads saved data, shows item 0 and caches each
 * button's collider size. Update then redraws stock and balance every frame. While
 * GameManager.isGameDialog is set, it hides the item text and shrinks every collider to zero so
 * nothing can be tapped, and it restores the cached sizes once the flag clears. Each BuySkillN
 * handler selects its item on the first tap. When that item is already selected, it shows a
 * shortage message or opens a confirm dialog through gui.
 */
using UnityEngine;
using System.Collections;

public class GameShopControler : MonoBehaviour {

	public UILabel BuyGoldCountLabel ;
	public UILabel BuyStoneCountLabel ;
	public UILabel BuyFireCountLabel ;
	public UILabel BuyXiaoIceCountLabel ;
	public UILabel BuyXiaoFireCountLabel ;
    public UILabel GoldsLabel ;
	public UILabel BuyPriceLabel ;
	public UILabel SkillNameLabel ;
	public UILabel SkillDesLabel ;

    public UISprite BuyButton ;
	public UISprite BuyGoldButton ;

    /// <summary>
    /// The six item buttons. uibutton4 also carries the lock state of the one-time purchase at
    /// index 3.
    /// </summary>
    public UIAnimationLockButton uibutton1  ;
    public UIAnimationLockButton uibutton2  ;
    public UIAnimationLockButton uibutton3  ;
    public UIAnimationLockButton uibutton4  ;
    public UIAnimationLockButton uibutton5  ;
    public UIAnimationLockButton uibutton6  ;

    /// <summary>
    /// Collider sizes captured in Start: 1 to 6 belong to the item buttons, 7 to BuyButton and 8 to
    /// BuyGoldButton. Update puts them back after a dialog closes, so they must be read before any
    /// Update has set them to zero.
    /// </summary>
    private Vector3 buttonSize1 =new Vector3(0f,0f,0f);
    private Vector3 buttonSize2 = new Vector3(0f, 0f, 0f);
    private Vector3 buttonSize3 = new Vector3(0f, 0f, 0f);
    private Vector3 buttonSize4 = new Vector3(0f, 0f, 0f);
    private Vector3 buttonSize5 = new Vector3(0f, 0f, 0f);
    private Vector3 buttonSize6 = new Vector3(0f, 0f, 0f);
    private Vector3 buttonSize7 = new Vector3(0f, 0f, 0f);
    private Vector3 buttonSize8 = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Display texts indexed by SelectIndex, in the same order as Price. InitSkill reads only
    /// SkillName and SkillDes.
    /// </summary>
    private string[] SkillName = new string[] { "戦争領主", "流星火雨", "お得な福袋", "重装の鎧", "氷の魔法の杖", "小さな流星" };
    private string[] SkillName_en = new string[] { 
		"War Lords", 
		"Meteor Shower",
		"Super Packs",
		"Heavy Armor",
		"Heavy Armor",
		"Heavy Armor"
	};

    private string[] SkillDes = new string[] { "大地の子を召喚して、君の為に戦う！こいつが硬いよ！", "激しい火の雨が空から降りた、これがすごいでしょう！", "使用したら、500金貨と250魔法を獲得できる。", "あなたの部隊の甲を全面アップグレードした、より強くなったよ。", "小さな凍結した敵！", "小面積の人口の損傷！" };
    private string[] SkillDes_en = new string[] { 
		"Sons of the soil fight for you!This guy impregnable!", 
		"Gust of of fire rain fell from the sky,Oh,cool,Boy！",
		"Use get 500 coins and 250 mana.",
		"Fully upgradeed all your armor,This looks more violent.",
		"小冰棒",
		"小火球"
	};

    /// <summary>
    /// Cost of each item by index, checked against the total diamond count. It is public and
    /// static, so it can be read without an instance.
    /// </summary>
    public static int[] Price = new int[] { 70, 200, 150, 360, 70, 90 };
    /// <summary>
    /// Index 0 to 5 of the selected item. It starts at 0, so item 0 is shown when InitSkill first
    /// runs.
    /// </summary>
    private int SelectIndex = 0;
    private GUIControler gui;

	/// <summary>
	/// Runs as a coroutine. Everything before the first yield executes before this component's
	/// first Update, so the collider sizes are cached before Update can zero them.
	/// </summary>
	IEnumerator Start () {
        GlobalGameDate.ReadGameDate("");
        gui = GameObject.Find("GameUI").GetComponent<GUIControler>();
		Mipay= GameObject.Find("AdsManager").GetComponent<MiPayControler>();
        InitSkill();
        InitBuy();
        // The saved boss id is copied only when its key exists; otherwise GlobalGameDate.BossId
        // keeps its current value.
        if (PlayerPrefsX.HasKey(GlobalGameDate.name_Boss))
        {
            GlobalGameDate.BossId = PlayerPrefsX.GetInt(GlobalGameDate.name_Boss);
        }

        buttonSize1 = this.uibutton1.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        buttonSize2 = this.uibutton2.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        buttonSize3 = this.uibutton3.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        buttonSize4 = this.uibutton4.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        buttonSize5 = this.uibutton5.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        buttonSize6 = this.uibutton6.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        buttonSize7 = this.BuyButton.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        buttonSize8 = this.BuyGoldButton.gameObject.transform.parent.GetComponent<BoxCollider>().size;
        // Waits for the end of three frames before calling setPressState on the six item buttons.
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForEndOfFrame();
        }
        uibutton1.setPressState();
        uibutton2.setPressState();
        uibutton3.setPressState();
        uibutton4.setPressState();
        uibutton5.setPressState();
        uibutton6.setPressState();

        ShowChange = true;

	}

    /// <summary>
    /// Sets the starting lock of uibutton4 straight from GlobalGameDate.isBuy, without the unlock
    /// transition: 0 locks it and any other value unlocks it.
    /// </summary>
    private void InitBuy()
    {
        if (GlobalGameDate.isBuy == 0)
        {
            uibutton4.isLock = true;
        }
        else {
            uibutton4.isLock = false;
        }
    }

    /// <summary>
    /// Plays the lock-to-unlock change only when the purchase flag reads 1 while the button is
    /// still locked. A button already unlocked by InitBuy is left alone.
    /// </summary>
    private void UpDataBuy()
    {
        if (GlobalGameDate.isBuy == 1 && uibutton4.isLock == true)
        {
            uibutton4.setLockToUnlockState();
        }
    }
		
	// Update is called once per frame
	void Update () {
        // Counts are capped at two digits: a GoldCount of 150 displays "99" and 42 displays "42".
        // The disk counts below test > 99 rather than >= 99, which prints the same "99" at exactly
        // 99.
        if (GlobalGameDate.GoldCount >= 99)
        {
            BuyGoldCountLabel.text = "99";
        }
        else {
            
            BuyGoldCountLabel.text = GlobalGameDate.GoldCount.ToString();
        }

        if (GlobalGameDate.FireCount >= 99)
        {
            BuyFireCountLabel.text = "99";
        }
        else {
            BuyFireCountLabel.text = GlobalGameDate.FireCount.ToString();
        }
        if (GlobalGameDate.StoneCount >= 99)
        {
            BuyStoneCountLabel.text = "99";
        }
        else {
           
            BuyStoneCountLabel.text = GlobalGameDate.StoneCount.ToString();
        }

        if(GlobalGameDate.IceDiskCount >99){
	       BuyXiaoIceCountLabel.text="99";
		}else {
			BuyXiaoIceCountLabel.text = GlobalGameDate.IceDiskCount.ToString() ;
		}

        if (GlobalGameDate.FireDiskCount > 99)
        {
            BuyXiaoFireCountLabel.text = "99";
        }
        else {
            BuyXiaoFireCountLabel.text = GlobalGameDate.FireDiskCount.ToString();
        }

        // The balance label shows the same total that BuySkill1 to BuySkill6 compare against
        // Price.
        GoldsLabel.text = GlobalGameDate.GetTotalDiamondCount().ToString();

        UpDataBuy();

        // While a dialog is up, zero-size colliders stop taps from reaching any shop button, and
        // the labels are hidden. The else branch restores the cached sizes every frame the flag is
        // clear, so the buttons work again on the first frame after the dialog closes.
        if (GameManager.isGameDialog) {
            SkillNameLabel.gameObject.active = false;
            SkillDesLabel.gameObject.active = false;
            BuyPriceLabel.gameObject.active = false;
            this.uibutton1.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            this.uibutton2.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            this.uibutton3.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            this.uibutton4.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            this.uibutton5.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            this.uibutton6.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            this.BuyButton.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            this.BuyGoldButton.gameObject.transform.parent.GetComponent<BoxCollider>().size = Vector3.zero;
            return;
        }
        else {
            SkillNameLabel.gameObject.active = true;
            SkillDesLabel.gameObject.active = true;
            BuyPriceLabel.gameObject.active = true;
            this.uibutton1.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize1;
            this.uibutton2.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize2;
            this.uibutton3.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize3;
            this.uibutton4.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize4;
            this.uibutton5.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize5;
            this.uibutton6.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize6;
            this.BuyButton.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize7;
            this.BuyGoldButton.gameObject.transform.parent.GetComponent<BoxCollider>().size = buttonSize8;
 
        }
	}

    /// <summary>
    /// Refreshes price, name and description for SelectIndex and resets both buy button sprites.
    /// Start calls it, and so does each handler that changes the selection.
    /// </summary>
    void InitSkill()
    {
        BuyPriceLabel.text = Price[SelectIndex].ToString();
        SkillNameLabel.text = SkillName[SelectIndex];
        SkillDesLabel.text = SkillDes[SelectIndex];
        BuyButton.spriteName = "uishop_buy";
        BuyGoldButton.spriteName = "uishop_buygold";
    }

	 /// <summary>
	 /// Opens the charge screen through gui, unless a dialog is already open.
	 /// </summary>
	 void BuyGolds()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
		gui.ShowCharge();
    }

    /// <summary>
    /// Dispatches to the handler of the selected item. Because SelectIndex already matches, this
    /// always takes that handler's purchase path (shortage message or confirm) and never its select
    /// path. An index outside 0 to 5 does nothing.
    /// </summary>
    void BuySkill()
    {
        switch (SelectIndex)
        {
            case 0: BuySkill1(); break;
            case 1: BuySkill2(); break;
            case 2: BuySkill3(); break;
            case 3: BuySkill4(); break;
            case 4: BuySkill5(); break;
            case 5: BuySkill6(); break;
        }
    }
	
	/// <summary>
	/// Shows an informational dialog with type -1 and no callback target. It is ignored while a
	/// dialog is open.
	/// </summary>
	private void NotMoney(string showtext){
		if (GameManager.isGameDialog)
        {
            return;
        }
		GameObject TempView = gui.SureDialog();
        DialogText TempText = TempView.GetComponent<DialogText>();
		TempText.textlabel.text = showtext;
		TempText.DilaTextType  = -1;
	}
	private void SureBuy(string showtext,string functionName){
		if (GameChargeControler.IsSureBuy) {
            return;			
		}
		GameChargeControler.IsSureBuy=true;
		GameObject TempView = gui.SureDialog();
        DialogText TempText = TempView.GetComponent<DialogText>();
        TempText.textlabel.text = showtext;
		TempText.functionName=functionName;
		TempText.target=this.gameObject;
        TempText.DilaTextType = -3;
	}
	/// <summary>
	/// Works like NotMoney but also names a callback method on this GameObject for the dialog.
	/// Every call here passes type -1 with BuySkillOK.
	/// </summary>
	private void IfSureBuy(string showtext,string functionName,int type){
		if (GameManager.isGameDialog)
        {
            return;
        }
		GameObject TempView = gui.SureDialog();
        DialogText TempText = TempView.GetComponent<DialogText>();
        TempText.textlabel.text = showtext;
		TempText.functionName=functionName;
		TempText.target=this.gameObject;
        TempText.DilaTextType = type;
	}
	
	/// <summary>
	/// Opens the purchase confirm dialog and stores Index as its DilaTextType. The handlers map
	/// items 0 to 5 onto 2, 3, 4, 5, 9 and 10. Any other Index leaves the label text as it was.
	/// </summary>
	void ShowSure(int Index)
    {     
        if (GameManager.isGameDialog)
        {
            return;
        }
        GameObject TempView = gui.SureDialog();
        DialogText TempText = TempView.GetComponent<DialogText>();
        switch (Index)
        {
            case 2: TempText.textlabel.text = "購入しますか？"; break;
            case 3: TempText.textlabel.text = "購入しますか？"; break;		  
            case 4: TempText.textlabel.text = "購入しますか？"; break;	
            case 5: TempText.textlabel.text = "購入しますか？"; break;
            case 9: TempText.textlabel.text = "購入しますか？"; break;
            case 10: TempText.textlabel.text = "購入しますか？"; break;
        }
        TempText.DilaTextType = Index;
	}
    void BuySkillOK()
    {
    }
    /// <summary>
    /// A tap while another item is selected selects this one: with SelectIndex 2, it sets 0 and
    /// refreshes the labels. A second tap checks the balance. A total of 50 against Price[0] of 70
    /// shows the shortage message, and 70 or more opens ShowSure(2).
    /// </summary>
    void BuySkill1()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        if (SelectIndex == 0 && GlobalGameDate.GetTotalDiamondCount() < Price[0])
        {
            IfSureBuy("水晶が足りません！", "BuySkillOK", -1);
        }
        else if (SelectIndex == 0) {
            ShowSure(2);
        }
        else {
            SelectIndex = 0;
            InitSkill();
        }
    }

    /// <summary>
    /// Same select-then-buy pattern for item 1 at Price[1], confirmed with dialog type 3.
    /// </summary>
    void BuySkill2()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        if (SelectIndex == 1 && GlobalGameDate.GetTotalDiamondCount() < Price[1])
        {
            IfSureBuy("水晶が足りません！", "BuySkillOK", -1);
        }
        else if (SelectIndex == 1) {
            ShowSure(3);
        }
        else {
            SelectIndex = 1;
            InitSkill();
        }
    }
    /// <summary>
    /// Same select-then-buy pattern for item 2 at Price[2], confirmed with dialog type 4.
    /// </summary>
    void BuySkill3()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        if (SelectIndex == 2 && GlobalGameDate.GetTotalDiamondCount() < Price[2])
        {
            IfSureBuy("水晶が足りません！", "BuySkillOK", -1);
        }
        else if (SelectIndex == 2) {
            ShowSure(4);
        }
        else {
            SelectIndex = 2;
            InitSkill();
        }
    }
	/// <summary>
	/// Item 3 can be bought once. After GlobalGameDate.isBuy becomes 1, a second tap shows a notice
	/// through NotMoney instead of checking the balance, and Update unlocks uibutton4.
	/// </summary>
	void BuySkill4()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        if (SelectIndex == 3 && GlobalGameDate.isBuy == 1)
        {
            NotMoney("購入済！");
        }
		else if (SelectIndex == 3 && GlobalGameDate.GetTotalDiamondCount() < Price[3]) {
            IfSureBuy("水晶が足りません！", "BuySkillOK", -1);
        }
        else if (SelectIndex == 3) {
            ShowSure(5);
        }
        else {
          
            SelectIndex = 3;
            InitSkill();
        }
    }
    /// <summary>
    /// Same select-then-buy pattern for item 4 at Price[4], confirmed with dialog type 9.
    /// </summary>
    void BuySkill5()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        if (SelectIndex == 4 && GlobalGameDate.GetTotalDiamondCount() < Price[4])
        {
            IfSureBuy("水晶が足りません！", "BuySkillOK", -1);
        }
        else if (SelectIndex == 4) {
            ShowSure(9);
        }
        else {
            SelectIndex = 4;
            InitSkill();
        }

    }
    /// <summary>
    /// Same select-then-buy pattern for item 5 at Price[5], confirmed with dialog type 10.
    /// </summary>
    void BuySkill6()
    {
        if (GameManager.isGameDialog)
        {
            return;
        }
        if (SelectIndex == 5 && GlobalGameDate.GetTotalDiamondCount() < Price[5])
        {
            IfSureBuy("水晶が足りません！", "BuySkillOK", -1);
        }
        else if (SelectIndex == 5) {
            ShowSure(10);
        }
        else {
            SelectIndex = 5;
            InitSkill();
        }
    }


    private bool ShowChange = false;

    private MiPayControler Mipay;
}
