/*
 * Keeps the shared ranking list, highest clearStep first at index 0. SetTable fills it from a
 * comma-separated string and marks the current user's entry. RankUpdate runs at game end: it
 * writes PlayInfo.PassStep into that entry or appends a new one, then sorts and trims the list.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 순위
/// </summary>
public class RankUser
{
	public int			clearStep;
	public string		name;
	public bool			isMe;
}

public static class RankTable
{
	public static List<RankUser> m_rankUser = new List<RankUser>();
	
	/// <summary>
	/// Data is "step,name" pairs separated by commas, written to rows 0.. of the list (a blank row
	/// is added for each pair); a non-numeric step makes int.Parse throw.
	/// </summary>
	public static void SetTable(string data)
	{
		if(string.Empty != data)
		{
			string[] rankTable = data.Split(',');
			int row;
			for (int i = 0; i < rankTable.Length; i+= 2)
			{
				row = i / 2;
				m_rankUser.Add(new RankUser());
				m_rankUser[row].clearStep = int.Parse(rankTable[i]);
				m_rankUser[row].name = rankTable[i+1];
				// An entry is the player's only if both the name and the step match UserInfo.
				m_rankUser[row].isMe = m_rankUser[row].name == UserInfo.userName && m_rankUser[row].clearStep == UserInfo.Score;
			}
		}
	}

	/// <summary>
	/// ゲーム終了時のランク更新
	/// </summary>
	public static void RankUpdate()
	{
		//自分のランクを見つける
		int step = PlayInfo.PassStep;
		bool isFind = false;
		
		// A run below UserInfo.Score leaves the table unchanged.
		if (step < UserInfo.Score)
		{
			return;
		}
		
		for (int i = 0; i < m_rankUser.Count; i++)
		{
			// Only the first isMe entry gets the new step.
			if (m_rankUser[i].isMe)
			{
				m_rankUser[i].clearStep = PlayInfo.PassStep;
				isFind = true;
				break;
			}
		}
		
		// With no marked entry, the player is appended and placed by the sort below.
		if (!isFind)
		{
			m_rankUser.Add(new RankUser());
			int currUser = m_rankUser.Count - 1;
			m_rankUser[currUser].name = UserInfo.userName;
			m_rankUser[currUser].clearStep = step;
			m_rankUser[currUser].isMe = true;
		}	
		
		SortRankTable();
		// Only one element, index 10, is removed, so at most ten remain when the list held ten or
		// fewer before the append.
		if (m_rankUser.Count > 10)
		{
			m_rankUser.RemoveAt(10);
		}
	}
	
	/// <summary>
	/// ソートする
	/// </summary>
	private static void SortRankTable()
	{
		int n = m_rankUser.Count;
		RankUser tmp;
		
		// Bubble sort, highest clearStep first; the strict < leaves ties in place, so an existing
		// entry stays ahead of a tied newcomer appended last.
		for (int j = 0; j < n; j++)
		{
			for (int i = 0; i < n - j - 1; i++)
			{
				if (m_rankUser[i].clearStep < m_rankUser[i + 1].clearStep)
				{
					tmp = m_rankUser[i];
					m_rankUser[i] = m_rankUser[i + 1];
					m_rankUser[i + 1] = tmp;
				}
			}
		}
		for (int i = 0; i < m_rankUser.Count; i++)
		{
			Debug.Log(i + " : " + m_rankUser[i].name + " : " + m_rankUser[i].clearStep);
		}
	}
	
	/// <summary>
	/// 適当な値を突っ込んでくれる
	/// </summary>
	private static void TestTable()
	{
		// k scales the sample steps: with k = 2, A to J get 20 down to 2.
		int k = 2;
		m_rankUser.Add(new RankUser());
		m_rankUser[0].clearStep = 10 * k;
		m_rankUser[0].name = "A";
		m_rankUser.Add(new RankUser());
		m_rankUser[1].clearStep = 9 * k;
		m_rankUser[1].name = "B";
		m_rankUser.Add(new RankUser());
		m_rankUser[2].clearStep = 8 * k;
		m_rankUser[2].name = "C";
		m_rankUser.Add(new RankUser());
		m_rankUser[3].clearStep = 7 * k;
		m_rankUser[3].name = "D";
		m_rankUser.Add(new RankUser());
		m_rankUser[4].clearStep = 6 * k;
		m_rankUser[4].name = "E";
		m_rankUser.Add(new RankUser());
		m_rankUser[5].clearStep = 5 * k;
		m_rankUser[5].name = "F";
		m_rankUser.Add(new RankUser());
		m_rankUser[6].clearStep = 4 * k;
		m_rankUser[6].name = "G";
		m_rankUser.Add(new RankUser());
		m_rankUser[7].clearStep = 3 * k;
		m_rankUser[7].name = "H";
		m_rankUser.Add(new RankUser());
		m_rankUser[8].clearStep = 2 * k;
		m_rankUser[8].name = "I";
		m_rankUser.Add(new RankUser());
		m_rankUser[9].clearStep = 1 * k;
		m_rankUser[9].name = "J";
	}
}
