/*
 * Health bar shown over one enemy at a time. Update calls PosUpdate to follow the target and
 * GageLerp to ease the slider, and each delegate is swapped between real work and a no-op. The bar
 * shows a fraction of the enemy's table life, looked up by the target's ID.
 */
using UnityEngine;

public class UIEnemyGage : MonoBehaviour
{
    private static UIEnemyGage instance = null;
    public static UIEnemyGage Instance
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

    [SerializeField]
    private Camera m_mainCamera;
    [SerializeField]
    private Camera m_uiCamera;
    [SerializeField]
    private UISlider m_gageSlider;

    private GameObject m_myObj;
    private Transform m_myTrs;

    private EnemyEle m_target;

    private bool m_isView;

    void Awake()
    {
        instance = this;
        // Both delegates start as no-ops, so Update can run before any View or UpdateGage call.
        PosUpdate = P_VoidFnc;
        GageLerp = P_VoidFnc;

        m_myObj = gameObject;
        m_myTrs = transform;
        m_isView = false;
        UnView();
    }

    /// <summary>
    /// Clears the static reference so that Instance does not point at a destroyed object.
    /// </summary>
    void OnDestroy() { instance = null; }

    void Update()
    {
        PosUpdate();
        GageLerp();
    }

    void P_VoidFnc() { }
    void P_TargetLock()
    {
        // The bar is placed ChrHeight above the enemy, then mapped from main-camera space to
        // UI-camera space with z zeroed.
        Vector3 topPosition = m_target.MyTrs.position + Vector3.up * m_target.ChrHeight;
        Vector3 screenPos = m_mainCamera.WorldToScreenPoint(topPosition);
        Vector3 uiPosition = m_uiCamera.ScreenToWorldPoint(screenPos);
        uiPosition.z = 0;
        m_myTrs.position = uiPosition;
    }

    void P_GageLerp()
    {
        m_lerpTime += Time.deltaTime;
        if (m_lerpTime > 0.1f)
        {
            m_lerpTime = 0.1f;
            GageLerp = P_VoidFnc;
        }

        m_gageSlider.value = Mathf.Lerp(m_startLerp, m_endLerp, m_lerpTime * 10);
    }


    public void UpdateGage(float fValue)
    {
        // View must set m_target first; fValue is current health, divided by the table life for
        // this enemy ID.
        m_endLerp = fValue / (TableData.m_enemyTable[m_target.ID]).m_life;
        m_startLerp = m_gageSlider.value;

        m_lerpTime = 0;
        GageLerp = P_GageLerp;
    }

    public void View(EnemyEle target)
    {
        // While a bar is showing, a View call for another enemy is ignored until UnView.
        if (!m_isView)
        {
            m_target = target;
            // Set directly, without easing, so the bar opens at the target's current health.
            m_gageSlider.value = target.Hp / (TableData.m_enemyTable[m_target.ID]).m_life;
            PosUpdate = P_TargetLock;
            m_isView = true;
            m_myObj.SetActive(true);
        }
    }

    public void UnView()
    {
        PosUpdate = P_VoidFnc;
        m_isView = false;
        m_myObj.SetActive(false);
    }
}
