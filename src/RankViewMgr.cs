/*
 * Places name markers for top-ranked players at the height where each of them stopped.
 * CreateObject receives a step and a position and makes one RankUI for each rank entry whose
 * clearStep matches, keyed by rank index. Init destroys every marker and resets the RankDistance
 * display. CheckStep asks RankDistance to recheck.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 상위 10위 랭크 표시. 그 순위의 단계 통과 라인 높이에 이름 표시를 만들고,
/// 다음 순위까지의 거리를 RankDistance로 보여준다.
/// </summary>
public class RankViewMgr : MonoBehaviour
{
    private static RankViewMgr instance;
    public static RankViewMgr Instance { get { return instance; } }

    [SerializeField]    GameObject m_rankUIPrefab;
    [SerializeField]    Transform m_uiParent;
    [SerializeField]    Camera m_mainCamera;
    [SerializeField]    Camera m_uiCamera;
    [SerializeField]    RankDistance m_rankDistance;

    // 순위 -> 표시
    public Dictionary<int, RankUI> m_creatRankUI = new Dictionary<int, RankUI>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public void Init()
    {
        foreach (KeyValuePair<int, RankUI> rankUI in m_creatRankUI)
        {
            rankUI.Value.DestroyThis();
        }
        m_creatRankUI.Clear();

        m_rankDistance.Init();
    }

    public void CheckStep(int step)
    {
        m_rankDistance.CheckDistance();
    }

    /// <summary>
    /// step 단계에서 멈춘 순위들의 표시를 pos 높이에 만든다.
    /// </summary>
    public void CreateObject(int step, Vector3 pos)
    {
        for (int i = 0; i < RankTable.m_rankUser.Count; ++i)
        {
            RankUser user = RankTable.m_rankUser[i];
            // Skips entries for other steps and ranks that already have a marker, so calling again
            // for the same step makes no duplicates.
            if (user.clearStep != step || m_creatRankUI.ContainsKey(i))
            {
                continue;
            }

            RankUI newUI = ((GameObject)Instantiate(m_rankUIPrefab)).GetComponent<RankUI>();
            newUI.Init(m_uiParent, pos, m_mainCamera, m_uiCamera);
            newUI.SetName(user.name);
            // Rank is the index in RankTable.m_rankUser, so index 0 is that list's first entry.
            newUI.Rank = i;
            newUI.SetPosition();
            m_creatRankUI.Add(i, newUI);
        }
    }
}
