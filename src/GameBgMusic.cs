/*
 * Keeps the music, effect and map buttons in step with shared static settings. On the first Awake
 * of the run, the music setting comes from MiPayControler and effects copy it; later instances
 * only paint sprites from the statics. Start clears m_isInit after three frames, and the toggles
 * return early until then. Each toggle flips its static, music also plays or pauses the track, and
 * GameMuiscControl repaints.
 */
using UnityEngine;
using System.Collections;

public class GameBgMusic : MonoBehaviour
{
    public UISprite GameMusic;
    public UISprite GameEffect;
    public UISprite GameMap;
    GameMusicAudioContronler m_GameAudioControler;
    public static bool IsInit = false;
    bool m_isInit = true;

    void Awake()
    {
        m_GameAudioControler = GameObject.Find("GameAudioBg").GetComponent<GameMusicAudioContronler>();
        if (!IsInit)
        {
            IsInit = true;
            GameMusicAudioContronler.isMusicOn = MiPayControler.GetMMMusicOn();
            GameMusicAudioContronler.isEffectOn = GameMusicAudioContronler.isMusicOn;
        }
        GameMuiscControl();
    }

    void GameMuiscControl()
    {
        if (GameMusicAudioContronler.isMusicOn)
        {
            GameMusic.spriteName = "uigamerunmusic1";
        }
        else
        {
            GameMusic.spriteName = "uigamerunmusic2";
        }

        if (GameMusicAudioContronler.isEffectOn)
        {
            GameEffect.spriteName = "uigameruneffect1";
        }
        else
        {
            GameEffect.spriteName = "uigameruneffect2";
        }
             
        // The map button is optional, so screens without it leave this null.
        if (GameMap != null)
        {
            if (GUIControler.IsOpenGameMap)
            {
                GameMap.spriteName = "GameMap1";
            }
            else
            {
                GameMap.spriteName = "GameMap2";
            }
        }
    }

    /// <summary>
    /// Waits three end-of-frame points so clicks arriving while the panel appears are ignored.
    /// </summary>
    IEnumerator Start()
    {
        int j = 0;
        while (j < 3)
        {
            yield return new WaitForEndOfFrame();
            j += 1;
        }
        m_isInit = false;
    }

    public void FaceBook()
    {
        AdunionIns.Instance.ShowFaceBook();
    }

    public void MapControl()
    {
        if (m_isInit)
        {
            return;
        }
        // Flips a static shared with GUIControler, so the setting persists across panels.
        if (!GUIControler.IsOpenGameMap)
        {
            GUIControler.IsOpenGameMap = true;
        }
        else
        {
            GUIControler.IsOpenGameMap = false;
        }
        GameMuiscControl();
    }

    public void MusicControl()
    {
        if (m_isInit)
        {
            return;
        }

        if (!GameMusicAudioContronler.isMusicOn)
        {
            GameMusicAudioContronler.isMusicOn = true;
            m_GameAudioControler.BGMusicPlay();
        }
        else
        {
            GameMusicAudioContronler.isMusicOn = false;
            m_GameAudioControler.BGMusicPause();
        }
        GameMuiscControl();
    }

    public void SoundControl()
    {
        if (m_isInit)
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
        GameMuiscControl();
    }
}
