using UnityEngine;
using System.Collections.Generic;

public class EventManager : MonoBehaviour
{
	/// <summary>
	/// 이벤트UI가 담긴 번들 프리팹
	/// </summary>
	[SerializeField]
	private GameObject[] m_eventIconPrefab;

	/// <summary>
	/// 이벤트 구분용
	/// </summary>
	public static List<int> m_eventIdx = new List<int>();

	/// <summary>
	/// DB값 -> m_eventIdx 셋팅
	/// </summary>
	public static void SetEventIdx(string str)
	{
		// Indices accumulate across calls and duplicates are skipped; an empty string leaves the
		// list unchanged. int.Parse throws on any blank or non-numeric piece.
		if (str != string.Empty)
		{
			string[] idxArray = str.Split(',');
			int idx;
			for (int i = 0; i < idxArray.Length; i++)
			{
				idx = int.Parse(idxArray[i]);
				if (!m_eventIdx.Contains(idx))
				{
					m_eventIdx.Add(idx);
				}
			}
		}
	}

	/// <summary>
	/// 메뉴씬 로딩후, 이벤트 UI를 로딩한다.
	/// </summary>
	public void EventAwake()
	{
		float posHeight = -80;

		if (0 != m_eventIdx.Count)
		{
			EventIconInterface iconObject;
			for (int i = 0; i < m_eventIdx.Count; i++)
			{
				// Each stored index must be a valid slot in m_eventIconPrefab.
				iconObject = ((GameObject)Instantiate(m_eventIconPrefab[m_eventIdx[i]])).GetComponent<EventIconInterface>();
				iconObject.SetPos(posHeight);
				// Icons stack downward. For example, the first sits at -80; with a height of 60,
				// the next sits at -174.
				posHeight -= iconObject.m_iconHeight + 34f;
			}
		}
	}
}
