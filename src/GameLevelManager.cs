using UnityEngine;

/// <summary>
/// 블록 생성 단계를 센다. 한 레벨은 10 단계 (CurrCheckStep 0 ~ 9).
/// </summary>
public class GameLevelManager : MonoBehaviour
{
    const int LEVEL_STEP = 10;

    private int m_currLevel = 1;
    private int m_currCheckStep;

    public int CurrLevel { get { return m_currLevel; } }
    public int CurrCheckStep { get { return m_currCheckStep; } }

    public void Init()
    {
        m_currLevel = 1;
        m_currCheckStep = 0;
    }

    /// <summary>
    /// 한 단계 진행. 10 단계가 차면 레벨업하고 true.
    /// </summary>
    public bool CheckLevelUp()
    {
        m_currCheckStep++;
        if (m_currCheckStep < LEVEL_STEP)
        {
            return false;
        }

        m_currCheckStep = 0;
        m_currLevel++;
        return true;
    }
}
