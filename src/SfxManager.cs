/*
 * Plays menu and gameplay sound effects through one persistent object that is built from a prefab
 * on first use. Clips load from three audio tables into dictionaries once the table data is ready.
 * Both Play overloads set the chosen source's volume from the stored setting, then start a clip
 * only if loading has finished, so earlier requests are dropped rather than queued. VolumeUpdate
 * stores a new level and signals any listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class SfxManager : MonoBehaviour 
{		
	private static SfxManager instance;

    public event System.EventHandler VolumeUpdateEvent;

    public static SfxManager Instance
	{
		get
		{
		    if (null == instance)
		    {
                instance = ((GameObject)Instantiate(Resources.Load("sound/soundprefab/SFX"))).GetComponent<SfxManager>();
                instance.Init();
            }

		    return instance;
		}
	}

    public static void EnableSingleTone()
    {
        if (null == instance)
        {
            instance = ((GameObject)Instantiate(Resources.Load("sound/soundprefab/SFX"))).GetComponent<SfxManager>();
            instance.Init();
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    [SerializeField] private AudioSource[] m_sfxSource;

    private Dictionary<MENU, AudioClip> m_menuClips;

    public Dictionary<SFX, AudioClip> m_sfxClips;

    public Dictionary<int, AudioClip> m_obstacleClips;

    private void Init()
    {
        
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
        m_menuClips = new Dictionary<MENU, AudioClip>();
        AudioData t_data = TableData.m_menuAudioTable[0];
        // Menu table rows 0 to 3 map in order to mouse click, pop-up, pop-up close and bar slide.
        m_menuClips.Add(MENU.MOUSE_CLICK, (AudioClip)Resources.Load(t_data.m_path + t_data.m_fileName));
        t_data = TableData.m_menuAudioTable[1];
        m_menuClips.Add(MENU.POP_UP, (AudioClip)Resources.Load(t_data.m_path + t_data.m_fileName));
        t_data = TableData.m_menuAudioTable[2];
        m_menuClips.Add(MENU.POP_CLOSE, (AudioClip)Resources.Load(t_data.m_path + t_data.m_fileName));
        t_data = TableData.m_menuAudioTable[3];
        m_menuClips.Add(MENU.BAR_SLIDE, (AudioClip)Resources.Load(t_data.m_path + t_data.m_fileName));

        m_sfxClips = new Dictionary<SFX, AudioClip>();
        // i serves as both the table row and the SFX value, so rows from SFX.GOLD through 11 must
        // line up with the enum.
        for (int i = (int) SFX.GOLD; i < 12; i++)
        {
            t_data = TableData.m_sfxAudioTable[i];
            m_sfxClips.Add((SFX)i, (AudioClip) Resources.Load(t_data.m_path + t_data.m_fileName));
        }
        m_obstacleClips = new Dictionary<int, AudioClip>();
        // Obstacle clips are keyed by their table row, 0 to 9.
        for (int i = 0; i < 10; i++)
        {
            t_data = TableData.m_obstacleAudioTable[i];
            m_obstacleClips.Add(i, (AudioClip)Resources.Load(t_data.m_path + t_data.m_fileName));
        }
        m_isLoad = true;
    }

    public float changeValue;

    public void VolumeUpdate(float value)
    {
        changeValue = value;
        if (VolumeUpdateEvent != null)
        {
            // Sender and arguments are both null, so handlers read the new level from changeValue.
            VolumeUpdateEvent(null, null);
        }
    }

    public void Play(MENU menu, int sourceIdx = 1)
    {
        m_sfxSource[sourceIdx].volume = SoundManager.m_sfx;
        if (m_isLoad)
        {
            m_sfxSource[sourceIdx].clip = m_menuClips[menu];
            // Stopping first makes a repeated request restart the clip from its beginning.
            m_sfxSource[sourceIdx].Stop();
            m_sfxSource[sourceIdx].Play();
        }
    }

    public void Play(SFX sfx,  int sourceIdx)
    {
        m_sfxSource[sourceIdx].volume = SoundManager.m_sfx;
        if (m_isLoad)
        {
            m_sfxSource[sourceIdx].clip = m_sfxClips[sfx];
            m_sfxSource[sourceIdx].Stop();
            m_sfxSource[sourceIdx].Play();
        }
    }
}
