using UnityEngine;

/// <summary>
/// 부스트 게이지. 스텝 제한시간 안에 다음 스텝을 통과하면 충전되고, 3단계 레벨로 나뉜다.
/// 부스트 중에는 통과한 스텝마다 게이지를 소모하고, 다 쓰면 PlayerManager.BoostFinish.
/// 아이템 부스트는 게이지와 상관없이 정해진 스텝까지 간다.
/// </summary>
public class PlayerBoostMgr : MonoBehaviour
{
    //레벨 하나에 필요한 게이지 (통과 수)
    private const int levelGage = 5;
    private const int maxLevel = 3;
    private const int maxGage = levelGage * maxLevel;

    //레벨이 오를때 부스트 버프 파티클을 보여주는 시간
    private const float levelUpParticleTime = 1f;

    private static PlayerBoostMgr instance;
    public static PlayerBoostMgr Instance
    {
        get { return instance; }
    }

    //이 시간 안에 다음 스텝을 통과해야 충전
    [SerializeField]
    private float m_stepLimitTime = 2.5f;
    //레벨 1~3 부스트 속도
    [SerializeField]
    private float[] m_levelSpeed = { 12f, 15f, 18f };
    [SerializeField]
    private float m_itemBoostSpeed = 20f;

    private int m_gage;
    private int m_currLevel;
    private int m_boostMulty = 1;
    private float m_stepTime;

    private bool m_isBoost;
    private bool m_isItemBoost;
    private int m_itemMaxStep;

    /// <summary>
    /// 부스트 중에는 발동한 레벨. 보스에 막혀 끝난 프레임에도 넉백 계산을 위해 남아 있다.
    /// </summary>
    public int CurrLevel
    {
        get { return m_currLevel; }
    }

    public float CurrSpeed
    {
        get { return m_levelSpeed[m_currLevel - 1]; }
    }

    public float ItemBoostSpeed
    {
        get { return m_itemBoostSpeed; }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        if (m_stepTime > 0f)
        {
            m_stepTime -= Time.deltaTime;
            if (m_stepTime < 0f)
                m_stepTime = 0f;

            UIManager.Instance.m_boostTime.SetSliderValule(m_stepTime / m_stepLimitTime);
        }

        //부스트가 아닐때 레벨은 게이지를 따른다 (StopBoost 다음 프레임에 0으로)
        if (!m_isBoost)
            CheckLevel();
    }

    public void InitData()
    {
        m_gage = 0;
        m_currLevel = 0;
        m_stepTime = 0f;
        m_isBoost = false;
        m_isItemBoost = false;

        UIManager.Instance.m_boostGage.SetValue(0f);
        UIManager.Instance.m_boostTime.SetSliderValule(0f);
        UIManager.Instance.m_boostLevel.ChangeLevel(0);
        UIManager.Instance.m_boostLevel.InitButton();
    }

    //스텝 통과후 제한시간 다시 시작
    public void InitTime()
    {
        m_stepTime = m_stepLimitTime;
        UIManager.Instance.m_boostTime.SetSliderValule(1f);
    }

    //스텝 통과: 부스트 중이면 소모, 아니면 제한시간 안일때 충전
    public void CheckStepCheck()
    {
        if (m_isItemBoost)
        {
            if (PlayInfo.PassStep >= m_itemMaxStep)
                BoostEnd();
        }
        else if (m_isBoost)
        {
            m_gage--;
            UIManager.Instance.m_boostGage.UpdateValue((float)m_gage / maxGage);
            if (m_gage <= 0)
                BoostEnd();
        }
        else if (m_stepTime > 0f)
        {
            Charge(1);
        }
    }

    public void BossHitCharge()
    {
        Charge(1);
    }

    private void Charge(int value)
    {
        m_gage += value * m_boostMulty;
        if (m_gage > maxGage)
            m_gage = maxGage;

        UIManager.Instance.m_boostGage.UpdateValue((float)m_gage / maxGage);
        CheckLevel();
    }

    private void CheckLevel()
    {
        int level = m_gage / levelGage;
        if (level == m_currLevel)
            return;

        if (level > m_currLevel)
        {
            BuffBoost buff = (BuffBoost)PlayerManager.Instance.ItemBuff.m_buff[(int)ITEM_STATE.BOOST];
            buff.ParticleOnlyView(levelUpParticleTime);
        }

        m_currLevel = level;
        UIManager.Instance.m_boostLevel.ChangeLevel(level);
    }

    /// <summary>
    /// 게이지를 최대로 채운다. 부스트 중이면 false.
    /// </summary>
    public bool BoostGageFullCharge()
    {
        if (m_isBoost)
            return false;

        m_gage = maxGage;
        UIManager.Instance.m_boostGage.SetValue(1f);
        CheckLevel();
        return true;
    }

    public void BoostStart()
    {
        m_isBoost = true;
        m_stepTime = 0f;

        UIManager.Instance.m_boostTime.SetSliderValule(0f);
        UIManager.Instance.m_boostLevel.ChangeLevel(0);
        UIManager.Instance.m_boostLevel.InitButton();
    }

    //아이템 부스트: maxStep 스텝까지
    public void ItemBoostStart(int maxStep)
    {
        m_isBoost = true;
        m_isItemBoost = true;
        m_itemMaxStep = maxStep;
        m_stepTime = 0f;

        UIManager.Instance.m_boostTime.SetSliderValule(0f);
    }

    //보스에 막힘: 부스트 끝, 게이지 비움
    public void StopBoost()
    {
        if (!m_isItemBoost)
        {
            m_gage = 0;
            UIManager.Instance.m_boostGage.UpdateValue(0f);
        }
        BoostEnd();
    }

    private void BoostEnd()
    {
        bool isItemBoost = m_isItemBoost;
        m_isBoost = false;
        m_isItemBoost = false;

        if (isItemBoost)
            PlayerManager.Instance.ItemBoostStop();
        else
            PlayerManager.Instance.BoostFinish();
    }

    //부스트 버프: 충전 두배
    public void TwiceBoost()
    {
        m_boostMulty = 2;
    }

    public void NomalBoostMulty()
    {
        m_boostMulty = 1;
    }
}
