using UnityEngine;

/// <summary>
/// 기다림 화면. Wait 의 플래그가 true 가 될 때까지 화면을 막고, 그 뒤 콜백(없어도 됨)을 부른다.
/// 한 번에 하나만 기다린다.
/// </summary>
public class AdLoadWait : MonoBehaviour
{
    public delegate void FncPointer();

    private static AdLoadWait instance = null;

    /// <summary>
    /// 씬의 Awake 순서에 상관없이 쓰도록, Awake 전이면 씬에서 찾는다.
    /// </summary>
    public static AdLoadWait Instance
    {
        get
        {
            if (null == instance)
            {
                instance = FindObjectOfType(typeof(AdLoadWait)) as AdLoadWait;
            }
            return instance;
        }
    }

    // 화면 입력을 막는 오브젝트
    [SerializeField]
    private GameObject m_blockObj;

    private FncPointer m_callBack;
    private PBool m_waitBool;
    private bool m_bOpen = false;

    public bool IsOpen
    {
        get { return m_bOpen; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void Wait(FncPointer callBack, PBool waitBool)
    {
        m_callBack = callBack;
        m_waitBool = waitBool;
        m_bOpen = true;
        m_blockObj.SetActive(true);
    }

    void Update()
    {
        if (m_bOpen && m_waitBool.bValue)
        {
            m_bOpen = false;
            m_blockObj.SetActive(false);
            if (null != m_callBack)
            {
                m_callBack();
            }
        }
    }
}
