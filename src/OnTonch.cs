using UnityEngine;

/// <summary>
/// On the main camera: a horizontal drag scrolls the camera over the level, kept within
/// [width/2, mapend.x - width/2] so the view never shows past either end.
/// </summary>
public class OnTonch : MonoBehaviour
{
    public Vector3 StartPosition;

    private GameObject mapend;
    private float width;
    private float preTouchX;

    void Start()
    {
        StartPosition = transform.position;
        mapend = GameObject.Find("mapend");
        width = Camera.main.orthographicSize * 2f * Camera.main.aspect;
    }

    void Update()
    {
        if (GameManager.isGamePause || ScriptGlobleDate.ScriptIsRunning || PlayingGUIManager.IsInTeaching)
        {
            return;
        }
        foreach (Touch touch in Input.touches)
        {
            switch (touch.phase)
            {
                case TouchPhase.Began:
                    preTouchX = touch.position.x;
                    TouchScenceGold(touch.position);
                    break;
                case TouchPhase.Moved:
                    // The world follows the finger: a drag to the left shows more of the right.
                    float x = transform.position.x - (touch.position.x - preTouchX) * width / Screen.width;
                    preTouchX = touch.position.x;
                    if (x < width / 2f)
                    {
                        x = width / 2f;
                    }
                    else if (x > mapend.transform.position.x - width / 2f)
                    {
                        x = mapend.transform.position.x - width / 2f;
                    }
                    transform.position = CTools.getVector3(x, transform.position.y, transform.position.z);
                    break;
            }
        }
    }

    /// <summary>A tap on a map pickup that still stands pays it out (ScenceGoldControler.setdie).</summary>
    private void TouchScenceGold(Vector3 position)
    {
        foreach (RaycastHit hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(position)))
        {
            ScenceGoldControler gold = hit.collider.gameObject.GetComponent<ScenceGoldControler>();
            if (gold != null && gold.is_stand())
            {
                gold.setdie();
            }
        }
    }
}
