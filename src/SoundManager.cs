/*
 * Keeps the music and effects volume levels, loading them from PlayerPrefs with a default of 1 and
 * writing them back on every change.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SoundManager
{

    public static float m_bgm;
    public static float m_sfx;
    private static string m_bgmStr = "info_bgm";
    private static string m_sfxStr = "info_sfx";

    public static Dictionary<int, AudioSource> m_sfxAudioSource; 

    static SoundManager()
    {
        m_bgm = PlayerPrefs.GetFloat(m_bgmStr, 1);
        m_sfx = PlayerPrefs.GetFloat(m_sfxStr, 1);
        m_sfxAudioSource = new Dictionary<int, AudioSource>();
    }

    public static void SetBgm(float value)
    {
        m_bgm = value;
        PlayerPrefs.SetFloat(m_bgmStr,value);
    }

    public static void SetSfx(float value)
    {
        m_sfx = value;
        PlayerPrefs.SetFloat(m_sfxStr, value);

        // Effects sources registered in m_sfxAudioSource change at once. SetBgm changes no source,
        // and BgmManager picks up m_bgm when Play next runs.
        foreach (KeyValuePair<int, AudioSource> audioSource in  m_sfxAudioSource)
        {
            audioSource.Value.volume = m_sfx;
        }
    }
}
