/*
 * Plays the present box sounds on its own AudioSource at the current effects volume, and passes
 * the end of its animation to a callback that fires once.
 */
using UnityEngine;

public class PresentBox : MonoBehaviour
{
    public delegate void FncPointer();

    [SerializeField]
    private AudioSource m_audioSource;

	private FncPointer AnimationFinishCallBack;

    public FncPointer AniCallBack
    {
        set { AnimationFinishCallBack = value; }
    }

    /// <summary>
    /// The callback is cleared after it runs, so later calls do nothing until a new one is set.
    /// </summary>
    public void AniFinish()
    {
        if (AnimationFinishCallBack != null)
        {
            AnimationFinishCallBack();
            AnimationFinishCallBack = null;
        }
    }


    /// <summary>
    /// Stops any looping wave sound first, then plays the open clip once.
    /// </summary>
    public void BoxOpen()
    {
        m_audioSource.volume = SoundManager.m_sfx;
        m_audioSource.Stop();
        m_audioSource.loop = false;
        m_audioSource.clip = SfxManager.Instance.m_sfxClips[SFX.PRESENT_OPEN];
        m_audioSource.Play();
    }

    /// <summary>
    /// Loops the clip until another clip replaces it.
    /// </summary>
    public void BoxWave()
    {
        m_audioSource.volume = SoundManager.m_sfx;
        m_audioSource.loop = true;
        m_audioSource.clip = SfxManager.Instance.m_sfxClips[SFX.EVEMY_HIT];
        m_audioSource.Play();
    }


}
