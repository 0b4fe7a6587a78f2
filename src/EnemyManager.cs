/*
 * Spawns one random enemy per CreatEnemy call, halfway up the gap above the given block height. It
 * picks only among table ids whose m_comeInLevel is at or below the level last passed to
 * UpdateLevel. A height lower than the previous call's starts a new run: every live enemy is
 * destroyed and the pool resets to level 1. No more than ten enemies are kept at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 블록 사이에 적을 만든다. 적 테이블의 m_comeInLevel 이하인 적만 나온다.
/// </summary>
public class EnemyManager : MonoBehaviour
{
    const int MAX_ENEMY = 10;

    private static EnemyManager instance;
    public static EnemyManager Instance { get { return instance; } }

    [SerializeField]    GameObject[] m_enemyPrefab;     // 적 테이블 ID 순

    private Transform m_myTrs;
    private Queue<GameObject> m_enemyList;
    private List<int> m_comeInID;
    /// <summary>
    /// Starts at float.MaxValue so that the very first CreatEnemy call also clears the list and
    /// builds the level 1 pool.
    /// </summary>
    private float m_preHeight = float.MaxValue;

    void Awake()
    {
        instance = this;
        m_myTrs = transform;
        m_enemyList = new Queue<GameObject>();
        m_comeInID = new List<int>();
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void UpdateLevel(int level)
    {
        m_comeInID.Clear();
        foreach (KeyValuePair<int, EnemyData> enemy in TableData.m_enemyTable)
        {
            if (enemy.Value.m_comeInLevel <= level)
            {
                m_comeInID.Add(enemy.Key);
            }
        }
    }

    public void CreatEnemy(float height)
    {
        // 높이가 내려가면 새 판: 남은 적을 지우고 1레벨부터
        if (height < m_preHeight)
        {
            while (m_enemyList.Count != 0)
            {
                GameFnc.SafetyDestroy(m_enemyList.Dequeue());
            }
            UpdateLevel(1);
        }
        m_preHeight = height;

        if (m_comeInID.Count == 0)
        {
            return;
        }

        // Random.Range with int bounds excludes the upper bound, so the index is 0 to Count-1. The
        // chosen table id also indexes m_enemyPrefab, so that array must reach every id in the
        // pool.
        int id = m_comeInID[Random.Range(0, m_comeInID.Count)];
        EnemyEle newEnemy = ((GameObject)Instantiate(m_enemyPrefab[id])).GetComponent<EnemyEle>();
        // 다음 블록까지의 중간
        newEnemy.Init(m_myTrs, id, height + ObstacleManager.Instance.AddSpace * 0.5f);

        // FIFO: with ten stored, the oldest is destroyed before the new one is queued, so the
        // eleventh enemy replaces the first.
        if (m_enemyList.Count == MAX_ENEMY)
        {
            GameFnc.SafetyDestroy(m_enemyList.Dequeue());
        }
        m_enemyList.Enqueue(newEnemy.gameObject);
    }
}
