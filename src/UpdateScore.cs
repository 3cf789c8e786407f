/*
 * Shows a waiting message whose trailing marks cycle every 1.5 seconds and polls the static
 * UpdateOK, which other code sets. A value of 1 clears GameManager.isGameDialog, destroys this
 * object and calls gui.Game_Score, while -1 does the same without the score call.
 */
using UnityEngine;

public class UpdateScore : MonoBehaviour
{
    #region Public Fields

    public static string SaveName = null;

    #endregion Public Fields

    #region Fields

    public UILabel showtext;

    #endregion Fields

    private GUIControler gui;

    #region Fields

    private float linktime;
	public static int UpdateOK;
    private string url = "http://http://203.0.113.5/chaosfortress/myserver.php";
    #endregion Fields

    #region Methods

    private void Start()
    {
        gui = GameObject.Find("GameUI").GetComponent<GUIControler>();
        showtext.text = "正在上传成就，请稍后，这可能需要5到10秒。";
        // Reset here so that a result left from an earlier upload does not close this dialog at
        // once.
        UpdateOK = 0;
    }

    private void Update()
    {
		linktime += Time.deltaTime;
		if(UpdateOK==1)
		{
			UpdateOK=0;
        	GameManager.isGameDialog = false;
			// Destroy takes effect at the end of the frame, so Game_Score below still runs.
			Destroy(gameObject);
			gui.Game_Score();
	   }
		else if(UpdateOK==-1)
		{	
			UpdateOK=0;
			GameManager.isGameDialog=false;
			Destroy(gameObject);
		}
		// By elapsed time the text has two marks after 0.5 s, three after 1 s, and back to one
		// after 1.5 s with the timer reset.
		if(linktime>1.5f)
		{
			linktime=0;
			showtext.text = "正在上传成就，请稍后，这可能需要5到10秒。";
		}
		else if(linktime>1)
			showtext.text = "正在上传成就，请稍后，这可能需要5到10秒。。。";
		else if(linktime>0.5f)
			showtext.text = "正在上传成就，请稍后，这可能需要5到10秒。。";
	}
    #endregion Methods
}
