/*
 * Each frame, projects the object's position to screen space. SkeletonAnimation updating and
 * drawing stop while x is outside 0 to Screen.width; y is not checked.
 */
using UnityEngine;

public class GameControlerFPS : MonoBehaviour 
{  
    SkeletonAnimation skeletonAnimation;
	void Start()
	{
        skeletonAnimation = gameObject.GetComponent<SkeletonAnimation>();  
	}

	// Update is called once per frame
	void Update () 
	{
        Vector3 ui_screen_pos = Camera.mainCamera.WorldToScreenPoint(transform.position);
        if (ui_screen_pos.x >= 0 && ui_screen_pos.x <= Screen.width)
        {
            skeletonAnimation.isUpdata = true;
            skeletonAnimation.isUpdraw = true;
        }
        else
        {
            skeletonAnimation.isUpdata = false;
            skeletonAnimation.isUpdraw = false;
        }
	}
}
