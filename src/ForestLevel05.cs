using UnityEngine;

/// <summary>
/// 폭탄 블록. 폭탄이 나타나고 도화선 시간 뒤 터진다; 터진 폭탄이 MoveStart로 다시 시작시킨다.
/// </summary>
public class ForestLevel05 : LevelBlock
{
    [SerializeField]    ForestLevel05Model[] m_models;
    [SerializeField]    float m_bombTime = 1.5f;    // MoveSpeed 1일 때 도화선 시간

    protected override void AwakeInit()
    {
        // 시작 전에는 숨긴다
        for (int i = 0; i < m_models.Length; ++i)
        {
            m_models[i].Init();
        }
    }

    protected override void StartInit()
    {
        // 빠른 레벨일수록 빨리 터진다
        float waitTime = m_bombTime / MoveSpeed;
        for (int i = 0; i < m_models.Length; ++i)
        {
            m_models[i].Init();
            m_models[i].WaitTime = waitTime;
            m_models[i].Play();
            m_models[i].Explosion();
        }
    }

    protected override void MoveUpdate() { }
}
