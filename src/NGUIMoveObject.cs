/*
 * Slides the object between MoveFrom and MoveTo: setMove places it at one end and stores a
 * direction, then Update translates it each frame until a y check ends the move.
 */
using UnityEngine;

public class NGUIMoveObject : MonoBehaviour {
	public Vector3 MoveFrom;
	public Vector3 MoveTo;
	public float MoveSpeed=200;  
	public bool MoveIsOver=true;
	public int MoveType = 0;
	Vector3 velocity;
	void Start () {
		MoveIsOver=true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!MoveIsOver)
		{
			this.transform.Translate (velocity / velocity.magnitude * MoveSpeed * Time .deltaTime);
			if(0==MoveType)
			{
				// Stops once y is within 1 below MoveTo.y or past it; e.g. MoveTo.y 100 and y 99.5
				// give -0.5.
				if ((this.transform.localPosition.y- MoveTo.y)>-1) 
				{
					MoveIsOver=true;
				}
			}else{
				// Stops once y is less than 1 above MoveFrom.y.
				if ((this.transform.localPosition.y- MoveFrom.y)<1) 
				{
					MoveIsOver=true;
				}
			}
		}
	}

	/// <summary>
	/// 设置移动脚本执行方式
	/// </summary>
	/// <param name="MoveTypeId">Move type identifier. 0 ：从3D场景面板的下方到上方
	/// 1:从3D场景面板的上方到下方</param>
	public void setMove(int MoveTypeId)
	{
		MoveType = MoveTypeId;
		if (MoveType == 0)
		{
			MoveIsOver  =false;
			this.transform.localPosition = MoveFrom;
			getSpeed(MoveTo,MoveFrom);
		}else
		{
			this.transform.localPosition = MoveTo;
			MoveIsOver  =false;
			getSpeed(MoveFrom,MoveTo);
		}
	}
	void getSpeed(Vector3 point2,Vector3 point1)
	{
		velocity = point2 - point1;
	}
}
