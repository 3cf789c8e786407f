/*
 * Pause-screen toggles for background music and sound effects, backed by the static flags
 * isMusicOn and isEffectOn on GameMusicAudioContronler. Awake finds the audio controller on the
 * GameAudioBg object and paints both icons from the current flags. Each toggle flips its flag and
 * repaints the icons; the music toggle also calls the controller's BGMusicPlay or BGMusicPause.
 */
using System.Collections;
using UnityEngine;

public class GameRunMusic : MonoBehaviour
{
	public UISprite bgMusic;
	public UISprite bgEffect;
	private GameMusicAudioContronler m_GameAudioControler;
	private bool m_isInit = true;
	private void Awake()
	{
		// Needs an active GameAudioBg object in the scene; otherwise GetComponent is called on
		// null and Awake throws.
		this.m_GameAudioControler = GameObject.Find("GameAudioBg").GetComponent<GameMusicAudioContronler>();
		this.updataMusic();
		this.m_isInit = true;
	}
	/// <summary>
	/// m_isInit is cleared after the first frame; until then toggle callbacks are ignored so
	/// a click event fired while the screen builds cannot flip a setting.
	/// </summary>
	private IEnumerator Start()
	{
		yield return new WaitForEndOfFrame();
		this.m_isInit = false;
		yield break;
	}
	/// <summary>
	/// Sprite suffix 1 marks a setting as on and 2 as off.
	/// </summary>
	private void updataMusic()
	{
		if (GameMusicAudioContronler.isMusicOn)
		{
			this.bgMusic.spriteName = "uigamerunmusic1";
		}
		else
		{
			this.bgMusic.spriteName = "uigamerunmusic2";
		}
		if (GameMusicAudioContronler.isEffectOn)
		{
			this.bgEffect.spriteName = "uigameruneffect1";
		}
		else
		{
			this.bgEffect.spriteName = "uigameruneffect2";
		}
	}
	public void BgMusicControl()
	{
		if (this.m_isInit)
		{
			return;
		}
		if (!GameMusicAudioContronler.isMusicOn)
		{
			GameMusicAudioContronler.isMusicOn = true;
			this.m_GameAudioControler.BGMusicPlay();
		}
		else
		{
			GameMusicAudioContronler.isMusicOn = false;
			this.m_GameAudioControler.BGMusicPause();
		}
		this.updataMusic();
	}
	public void BgEffectControl()
	{
		if (this.m_isInit)
		{
			return;
		}
		if (!GameMusicAudioContronler.isEffectOn)
		{
			GameMusicAudioContronler.isEffectOn = true;
		}
		else
		{
			GameMusicAudioContronler.isEffectOn = false;
		}
		this.updataMusic();
	}
}
