/*
 * Places one random decoration per call at the given height on a random screen edge. At most ten
 * are kept, in a first-in, first-out queue.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 화면 좌우 가장자리에 장식을 만든다. 블록마다 한 번, 오래된 것부터 지운다.
/// </summary>
public class DecoManager : MonoBehaviour
{
    const int MAX_DECO = 10;

    private static DecoManager instance;
    public static DecoManager Instance { get { return instance; } }

    [SerializeField]    GameObject[] m_decoPrefab;

    private Transform m_myTrs;
    private Queue<GameObject> m_decoList;
    /// <summary>
    /// Starting at float.MaxValue makes the first call take the reset branch, which finds the queue
    /// empty. An equal height does not reset.
    /// </summary>
    private float m_preHeight = float.MaxValue;

    void Awake()
    {
        instance = this;
        m_myTrs = transform;
        m_decoList = new Queue<GameObject>();
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void CreateDeco(float height)
    {
        // 높이가 내려가면 새 판: 남은 장식을 지운다
        if (height < m_preHeight)
        {
            while (m_decoList.Count != 0)
            {
                GameFnc.SafetyDestroy(m_decoList.Dequeue());
            }
        }
        m_preHeight = height;

        // Random.Range with ints excludes the upper bound, so the index covers every prefab, and
        // the side test below is a 50/50 pick.
        DecoElement newDeco = ((GameObject)Instantiate(m_decoPrefab[Random.Range(0, m_decoPrefab.Length)])).GetComponent<DecoElement>();
        newDeco.Init(m_myTrs, height, Random.Range(0, 2) == 0);

        // Removing the oldest decoration before enqueueing keeps the count at ten, so the eleventh
        // call destroys the first decoration.
        if (m_decoList.Count == MAX_DECO)
        {
            GameFnc.SafetyDestroy(m_decoList.Dequeue());
        }
        m_decoList.Enqueue(newDeco.gameObject);
    }
}
