/*
 * Plays ambient sounds. Five independent timers each play their own clip on the matching
 * EffectSource after a random 1–30 s, then re-roll. A wolf clip plays every 300–600 s, but that
 * timer only advances during certain DayAndNight weather states. PlayEffect, PlayWolf, PlayRooster
 * and PlayButtonActive play only while GameMusicAudioContronler.isEffectOn is set; PlayEnemyEffect
 * does not check it.
 */
using UnityEngine;

public class GameEffectAudioControl : MonoBehaviour {
	
	public AudioSource[] EffectSource;
	public AudioSource[] EnemyEffectSource;
	public AudioSource WolfSource;
	public AudioSource RoosterSource;
	
	public AudioClip[] EffectClip;
	public AudioClip[] WolfClip;
	public AudioClip[] RoosterClip;
		
	public AudioClip ButtonActiveClip;
	
	private float WolfTime;
	private float WolfTimeControl;
	private float[] EffectTime=new float[5];
	private float[] EffectTimeControl=new float[5];
	// Use this for initialization
	void Start () {
		for(int i=0;i<EffectTime.Length;i++){
			EffectTime[i] = Random.Range(1f,30f);
		}	
		WolfTime = Random.Range(300f,600f);
	}
	
	// Update is called once per frame
	void Update () {
		for(int i=0;i<EffectTimeControl.Length;i++){
			EffectTimeControl[i]+=Time.deltaTime;
			if(EffectTimeControl[i]>=EffectTime[i]){
				EffectTimeControl[i]=0;
				PlayEffect(i);
				EffectTime[i] = Random.Range(1f,30f);
			}
		}
		
		// The wolf timer pauses, but keeps its count, outside weather states 1 and 4 or state 2
		// with sub-state 2 or 3.
		if(DayAndNight.WeatherState==1||DayAndNight.WeatherState==4
			||(DayAndNight.WeatherState==2 && (DayAndNight.WeatherLittleState==2||DayAndNight.WeatherLittleState==3))){
			WolfTimeControl+=Time.deltaTime;
			if(WolfTimeControl>=WolfTime){
				WolfTimeControl=0;
				// The integer Random.Range excludes its upper bound, so this picks clip 0 or 1.
				PlayWolf(Random.Range(0,2));
				WolfTime = Random.Range(300f,600f);
			}
		}
	}
	
	private void PlayEffect(int EffectId){
		if(EffectSource.Length>EffectId && GameMusicAudioContronler.isEffectOn){	
		    EffectSource[EffectId].audio.PlayOneShot(EffectClip[EffectId]);
		}
	}
	
	public void PlayWolf(int EffectId){
		if(WolfClip.Length>EffectId && GameMusicAudioContronler.isEffectOn){	
		    WolfSource.audio.PlayOneShot(WolfClip[EffectId]);
		}
	}
	
	public void PlayEnemyEffect(int EffetID, AudioClip Audioclip){
		// A new clip is assigned only when the source is idle, so a playing enemy sound is never
		// cut off.
		if(!EnemyEffectSource[EffetID].isPlaying){
			EnemyEffectSource[EffetID].audio.clip = Audioclip;
			EnemyEffectSource[EffetID].loop = false;
			EnemyEffectSource[EffetID].Play();
		}
	}
	
	public void PlayRooster(int EffectId){
		if(RoosterClip.Length>EffectId && GameMusicAudioContronler.isEffectOn){	
		    RoosterSource.audio.PlayOneShot(RoosterClip[EffectId]);
		}
	}
	
	public void PlayButtonActive(){
		if(GameMusicAudioContronler.isEffectOn){
			// Uses enemy source slot 16, so EnemyEffectSource needs at least 17 entries.
			EnemyEffectSource[16].audio.PlayOneShot(ButtonActiveClip);
		}
	}
}
