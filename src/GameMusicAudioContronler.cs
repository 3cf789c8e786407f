/*
 * Plays looping background music on one AudioSource, using clip 0 in the game UI or otherwise the
 * clip at PlayerSelectForce. The static isMusicOn decides whether it starts, and MusicOn tracks
 * playback so repeated play or pause calls do nothing. PlayGameStart switches to clip 1 without
 * looping.
 */
using UnityEngine;

public class GameMusicAudioContronler : MonoBehaviour {
	
	public AudioSource BackGroundSource;
	public AudioClip[] BackGroundClip = new AudioClip[3];
	
	public static bool isMusicOn = true;
	public static bool isEffectOn = true;
	
	public bool IsGameUI = false;
	
	private bool MusicOn = false;
	void Start () 
	{
		if (IsGameUI)
		{
			BackGroundSource.audio.clip = BackGroundClip[0];
		}
		else
		{
        	// PlayerSelectForce must be a valid index into BackGroundClip.
        	BackGroundSource.audio.clip = BackGroundClip[GameManager.PlayerSelectForce];
		}
		BackGroundSource.loop = true;
        if (isMusicOn)
        {
	        MusicOn = true;
	        BackGroundSource.Play();
        }
	}
	
	public void BGMusicPlay()
	{
        if (!MusicOn)
        {
            MusicOn = true;
            BackGroundSource.Play();
        }
	}
	
	public void BGMusicPause()
	{
        if (MusicOn)
        {
            MusicOn = false;
            BackGroundSource.Pause();
        }
	}
	
	public void PlayGameStart() {
        if (isMusicOn)
        {
            // Does nothing while music is turned off.
            BackGroundSource.audio.clip = BackGroundClip[1];
            BackGroundSource.loop = false;
            MusicOn = true;
            BackGroundSource.Play();
        }
    }
}
