/*
 * Loads the music setting once per run, guarded by static IsInit, and makes effects follow music.
 */
using UnityEngine;

public class InitGlobalGame : MonoBehaviour
{
	public static bool IsInit = false;

	// Use this for initialization
	void Start ()
	{
		if (!IsInit) {
			IsInit = true;

			GameMusicAudioContronler.isMusicOn = MiPayControler.GetMMMusicOn ();
			GameMusicAudioContronler.isEffectOn = GameMusicAudioContronler.isMusicOn;
		}
	}
}
