/*
 * Runs two independent effect timers, tree leaves and rain, each alternating between a running
 * phase and an idle gap. Every frame adds deltaTime to the effect's counter, and when the counter
 * reaches the current threshold the phase flips and a new random threshold is drawn. Starting a
 * phase spawns WeatherSystemObject instances whose RunTime is set to that phase's length. Rain
 * also toggles RainObject and, on ending, may spawn sun lights depending on DayAndNight's weather
 * state.
 */
using UnityEngine;

public class WeatherSystem : MonoBehaviour {
	
	public bool	UseRain=true;
	public bool	UseTreeLeaf=true;
	public bool	UseCloud=true;
	
	public GameObject	TreeLeafObject;
	public GameObject	RainObject;
	public GameObject	DarkCloudObject;
	public GameObject	SunLightObject;
	
	/// <summary>
	/// In seconds: first delays span MinTime to MaxTime1 (60 to 900), running phases MinTime to
	/// MaxTime (60 to 600), and idle gaps MinTime1 to MaxTime1 (300 to 900).
	/// </summary>
	float	MinTime=60;
	float	MinTime1=60*5;
	float	MaxTime=60*10;
	float	MaxTime1=60*15;
	
	float	RainTime;
	float	RainTimeControl;
	bool	RainRunning;
	
	float	TreeLeafTime;
	float	TreeLeafTimeControl;
	bool	TreeLeafRunning;
	
	float	CloudTime;
	float	CloudTimeControl;
	bool	CloudRunning;
	
	initGame init;
		// Use this for initialization
	void Start () {
	
		init = Camera.mainCamera.GetComponent<initGame>();
		
		// Rain starts hidden and RainLogic shows it only during a running phase. Timers are drawn
		// only for enabled effects, and the logic methods skip disabled ones.
		RainObject.SetActiveRecursively(false);
		
		if(UseTreeLeaf)TreeLeafTime = Random.Range(MinTime,MaxTime1);
		if(UseRain)RainTime = Random.Range(MinTime,MaxTime1);
		
	
	}
	
	// Update is called once per frame
	void Update () {
	
		TreeLeafLogic();
		RainLogic();
	
	}
	void TreeLeafLogic()
	{
		if(UseTreeLeaf)
		{
		TreeLeafTimeControl+=Time.deltaTime;
		// Each time the threshold is crossed, the counter restarts from zero and the phase flips,
		// so leaves alternate between a 60 to 600 s run and a 300 to 900 s gap.
		if(TreeLeafTimeControl>=TreeLeafTime)
		{
			TreeLeafTimeControl=0;
			
			if(!TreeLeafRunning)
			{
				TreeLeafRunning=true;
				TreeLeafTime = Random.Range(MinTime,MaxTime);
				
				// Integer Random.Range excludes its upper bound, so this spawns 1 to 5 leaves,
				// each at a camera-relative x from -300 to 299.
				int LiNum=Random.Range(1,6);
				
				for(int i=0;i<LiNum;i++)
				{
					GameObject DTreeLeafObject = Instantiate(TreeLeafObject) as GameObject;
					DTreeLeafObject.transform.parent=Camera.mainCamera.transform;
					DTreeLeafObject.transform.localPosition = CTools.getVector3(Random.Range(-300,300),DTreeLeafObject.transform.position.y,DTreeLeafObject.transform.position.z);
					WeatherSystemObject WSO = DTreeLeafObject.GetComponent<WeatherSystemObject>();
					WSO.RunTime = TreeLeafTime;
				}
				
			}
			else
			{
				TreeLeafRunning=false;
				TreeLeafTime = Random.Range(MinTime1,MaxTime1);
			}
		}
		}
	}
	void RainLogic()
	{
		if(UseRain)
		{
		RainTimeControl+=Time.deltaTime;
		if(RainTimeControl>=RainTime)
		{
			RainTimeControl=0;
			
			// Starting rain enables RainObject and scatters 5 to 10 dark clouds at world x from 0
			// to MapEnd.x. It then adds one more cloud fixed to the camera with setState on, and
			// every cloud gets the phase length as RunTime.
			if(!RainRunning)
			{
				RainRunning=true;
				RainTime = Random.Range(MinTime,MaxTime);
				
				int RainTime1=Random.Range(5,20);
				
				int RandNum = Random.Range(5,11);
				RainObject.SetActiveRecursively(true);
				for(int i=0;i<RandNum;i++)
				{
					
					GameObject NewCloudObject = Instantiate(DarkCloudObject) as GameObject;
					
					NewCloudObject.transform.position=CTools.getVector3(Random.Range(0,init.MapEnd.position.x),NewCloudObject.transform.position.y,NewCloudObject.transform.position.z);
					WeatherSystemObject Wso = NewCloudObject.GetComponent<WeatherSystemObject>();
					Wso.RunTime = RainTime;
				}
				  
				GameObject DarkCloudObject1 = Instantiate(DarkCloudObject) as GameObject;
				DarkCloudObject1.transform.parent=Camera.mainCamera.transform;
				DarkCloudObject1.transform.localPosition = CTools.getVector3(0,0,DarkCloudObject1.transform.position.z);
				WeatherSystemObject Cso1 = DarkCloudObject1.GetComponent<WeatherSystemObject>();
				Cso1.RunTime = RainTime;
				Cso1.setState=true;
			}
			else
			{
				// Ending rain hides it, then spawns 5 to 10 sun lights only for WeatherState 0 or
				// 3, or for 2 with WeatherLittleState 0 or 1. Their RunTime is the new idle gap.
				RainObject.SetActiveRecursively(false);
				
				RainRunning=false;
				RainTime = Random.Range(MinTime1,MaxTime1);
				
				if((DayAndNight.WeatherState==0||DayAndNight.WeatherState==3)||(DayAndNight.WeatherState==2&&(DayAndNight.WeatherLittleState==0||DayAndNight.WeatherLittleState==1)))
				{
					int SunNum=Random.Range(5,11);
					for(int i=0;i<SunNum;i++)
					{
						GameObject SunObject = Instantiate(SunLightObject) as GameObject;
						SunObject.transform.position=CTools.getVector3(Random.Range(0,init.MapEnd.position.x),SunObject.transform.position.y,SunObject.transform.position.z);
						WeatherSystemObject Wso = SunObject.GetComponent<WeatherSystemObject>();
						
						Wso.RunTime = RainTime;
					}
				}
				
			}
			
			
		}
		}
	}
}
