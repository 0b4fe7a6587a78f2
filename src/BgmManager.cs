/*
 * Plays background music through one persistent object that is built from a prefab the first time
 * it is needed. Clips load as soon as the audio table is ready, either at once or through a
 * callback. Update runs whichever routine CheckLoadFnc points at: idle, waiting for the clips so a
 * queued track can start, or easing the pitch for boost. Play, BoostPlay, BoostEnd and the
 * routines themselves swap that pointer, so only one routine runs at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgmManager : MonoBehaviour {

    private delegate void FncPointer();

	
    private static BgmManager instance;
    public static BgmManager Instance {
        get {
            if (null==instance) {
                instance = ((GameObject) Instantiate(Resources.Load("sound/soundprefab/BGM"))).GetComponent<BgmManager>();
                instance.Init();
            }
            return instance;
        }
    }

    public static void EnableSingleTone()
    {
        if (null == instance)
        {
            instance = ((GameObject)Instantiate(Resources.Load("sound/soundprefab/BGM"))).GetComponent<BgmManager>();
            instance.Init();
        }
    }
    private void Update()
    {
        CheckLoadFnc();
    }

    [SerializeField] private AudioSource[] m_bgmSource;

    private Dictionary<BGM, AudioClip> m_bgmClips;

    private FncPointer CheckLoadFnc;

    private BGM m_playBgm;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    private void Init()
    {
        CheckLoadFnc = P_VoidFnc;
        m_isLoad = false;
        if (TableData.IsDone)
        {
            LoadAudioClip();
        }
        else
        {
            TableData.WaitCallBack = LoadAudioClip;
        }
    }

    bool m_isLoad = false;

    private void LoadAudioClip()
    {
        m_bgmClips = new Dictionary<BGM, AudioClip>();
        AudioData t_data = TableData.m_bgmAudioTable[0];
        // Table row 0 holds the main track and row 1 the play track; each Resources path is the
        // row's folder joined to its file name.
        m_bgmClips[BGM.MAIN] = (AudioClip)Resources.Load(t_data.m_path+t_data.m_fileName);
        t_data = TableData.m_bgmAudioTable[1];
        m_bgmClips[BGM.PLAY] = (AudioClip)Resources.Load(t_data.m_path + t_data.m_fileName);
        // Set last, so P_WaitPlay never reads the dictionary before both clips are in it.
        m_isLoad = true;
    }

    public void VolumeUpdate(float value)
    {
        m_bgmSource[0].volume = value;
    }

    public void Play(BGM bgm)
    {
        m_bgmSource[0].volume = SoundManager.m_bgm;
        if (!m_isLoad)
        {
            // Only the latest request is kept, and P_WaitPlay starts it on the first frame after
            // loading finishes.
            m_playBgm = bgm;
            CheckLoadFnc = P_WaitPlay;
        }
        else
        {
            m_bgmSource[0].clip = m_bgmClips[bgm];
            m_bgmSource[0].Play();
        }
    }

    private float m_lerpTime = 0;
    private float m_lerpSpeed = 2f;
    private float[] m_boostPitch = {1.1f, 1.4f ,1.5f};
    private float m_lerpStart;
    private float m_lerpEnd;

    public void BoostPlay(int pitchLevel)
    {
        m_lerpTime = 0;
        CheckLoadFnc = P_PitchLerp;
        m_lerpStart = m_bgmSource[0].pitch;
        // pitchLevel 0, 1 or 2 selects 1.1, 1.4 or 1.5, and the ramp starts from the current
        // pitch, so a call made mid-ramp carries on without a jump.
        m_lerpEnd = m_boostPitch[pitchLevel];
    }
    public void BoostEnd()
    {
        m_lerpTime = 0;
        CheckLoadFnc = P_PitchLerp;
        m_lerpStart = m_bgmSource[0].pitch;
        m_lerpEnd = 1;
    }


    private void P_PitchLerp()
    {
        // Unscaled time with speed 2 makes a ramp take about half a second of real time, even
        // while the game is paused or slowed; clamping to 1 lands the pitch exactly on its target.
        m_lerpTime += Time.unscaledDeltaTime * m_lerpSpeed;
        if (m_lerpTime > 1)
        {
            CheckLoadFnc = P_VoidFnc;
            m_lerpTime = 1;
        }
        m_bgmSource[0].pitch = Mathf.Lerp(m_lerpStart,m_lerpEnd,m_lerpTime);
    }
    private void P_VoidFnc()
    {
        
    }

    private void P_WaitPlay()
    {
        if (m_isLoad)
        {
            CheckLoadFnc = P_VoidFnc;
            m_bgmSource[0].clip = m_bgmClips[m_playBgm];
            m_bgmSource[0].Play();
        }
    }

    public void Stop()
    {
        m_bgmSource[0].Stop();
        m_bgmSource[1].Stop();
    }
}
