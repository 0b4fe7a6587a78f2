/*
 * Trap block that switches between two sets of models: even-indexed models are on while the flag
 * is set, and odd-indexed ones while it is clear. The flag flips, with a sound, each time the
 * timer passes 1, for example about every 0.71 s at MoveSpeed 2 (0.7 × 2 = 1.4 per second).
 */
using UnityEngine;

/// <summary>
/// 켜지고 꺼지는 함정 블록. 짝수/홀수 모델이 번갈아 켜진다; 속도는 MoveSpeed를 따른다.
/// </summary>
public class ForestLevel03 : LevelBlock
{
    [SerializeField]    ForestLevel03Model[] m_models;

    private float m_time;
    private bool m_bActive;
    private float addSpeed = 0.7f;

    protected override void AwakeInit()
    {
        // MoveSpeed is read only once here, so a later change to the static speed does not change
        // the rate of an existing block.
        addSpeed *= MoveSpeed;
    }

    protected override void StartInit()
    {
        m_time = 0f;
        m_bActive = true;
        SetModels();
    }

    protected override void MoveUpdate()
    {
        m_time += Time.deltaTime * addSpeed;
        if (m_time > 1f)
        {
            m_bActive = !m_bActive;
            SetModels();
            AudioPlay();
            m_time = 0f;
        }
    }

    void SetModels()
    {
        for (int i = 0; i < m_models.Length; ++i)
        {
            m_models[i].SetActive((i % 2 == 0) == m_bActive);
        }
    }
}
