/*
 * Shows a boss health bar that follows a world target on screen and eases to each new health
 * value. Update runs two swappable delegates. PosUpdate tracks the target while one is set.
 * GageLerp animates the slider for 0.1 seconds after UpdateGage and then swaps itself to a no-op.
 */
using UnityEngine;

public class UIBossGage : MonoBehaviour
{
    private static UIBossGage instance = null;
    public static UIBossGage Instance
    {
        get
        {
            return instance;
        }
    }

    delegate void FncPointer();
    private FncPointer PosUpdate;
    private FncPointer GageLerp;

    private float m_startLerp;
    private float m_endLerp;
    private float m_lerpTime;

    private GameObject m_myObj;
    private Transform m_myTrs;


    private Transform m_targetTrs;
    private int      m_bossID;
    private int      m_maxHp;

    [SerializeField]
    private Camera m_mainCamera;
    [SerializeField]
    private Camera m_uiCamera;
    [SerializeField]
    private UISlider m_gageSlider;
    [SerializeField]
    private UISprite m_gageBar;
    [SerializeField]
    private float    m_viewHeight = 2f;

    /// <summary>
    /// Colour at full health; the bar blends from m_minColor to this colour according to the slider
    /// value.
    /// </summary>
    private Color m_maxColor = new Color32(0x5d, 0xff, 0, 0xff);
    private Color m_minColor = new Color32(0xff, 0, 0, 0xff);

    void Awake()
    {
        instance = this;
        m_myObj = gameObject;
        m_myTrs = transform;
        UnView();
    }

    void Update()
    {
        PosUpdate();
        GageLerp();
    }

    void P_VoidFnc() { }
    void P_TargetLock()
    {
        // The point m_viewHeight above the target is projected through the main camera and back
        // out through the UI camera, with z zeroed, so the bar sits over the boss in UI space.
        Vector3 topPosition = m_targetTrs.position + Vector3.up * m_viewHeight;
        Vector3 screenPos = m_mainCamera.WorldToScreenPoint(topPosition);
        
        Vector3 bossUiPosition = m_uiCamera.ScreenToWorldPoint(screenPos);
        bossUiPosition.z = 0;
        m_myTrs.position = bossUiPosition;
    }

    void P_GageLerp()
    {
        m_lerpTime += Time.deltaTime;
        // Capped at 0.1 so that lerpTime * 10 ends at exactly 1; 0.05 seconds in, the bar is
        // halfway.
        if (m_lerpTime > 0.1f)
        {
            m_lerpTime = 0.1f;
            GageLerp = P_VoidFnc;
        }

        m_gageSlider.value = Mathf.Lerp(m_startLerp, m_endLerp, m_lerpTime * 10);
        m_gageBar.color = Color.Lerp(m_minColor, m_maxColor, m_gageSlider.value);
    }


    public void UpdateGage(int hp)
    {
        // Float division gives the fraction of maximum health; 50 of 200 gives 0.25.
        m_endLerp = ( float )hp / ( float )m_maxHp;
        m_startLerp = m_gageSlider.value;

        m_lerpTime = 0;
        GageLerp = P_GageLerp;
    }

    public void View( int maxHp ,Transform target)
    {
        // A second call is ignored until UnView clears the target.
        if (null == m_targetTrs)
        {
            m_maxHp = maxHp;
            m_targetTrs = target;
            PosUpdate = P_TargetLock;
            m_gageSlider.value = 0;

            m_myObj.SetActive(true);
            // Easing from 0 to full health fills the bar as it appears; this call also assigns
            // GageLerp before the first Update.
            UpdateGage(m_maxHp);
        }
    }

    public void UnView()
    {
        m_targetTrs = null;

        PosUpdate = P_VoidFnc;
        m_myObj.SetActive(false);
    }
}
