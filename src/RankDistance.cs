/*
 * Shows the rank the player is chasing and the steps left to reach it, with a slider filling as
 * that gap closes. CheckDistance moves currRank toward index 0 of RankTable.m_rankUser while
 * PlayInfo.PassStep has reached each entry's clearStep, then sets a new slider target. Update runs
 * whatever SlideBlendFnc points to, so the slider animates only after a distance change.
 */
using UnityEngine;

/// <summary>
/// 이하권 거리표시UI
/// </summary>
public class RankDistance : MonoBehaviour
{
	delegate void FncPointer();
	
	[SerializeField]
	GameObject			m_myObj;
	[SerializeField]
	UILabel				m_rank;
	[SerializeField]
	UILabel				m_distance;
	[SerializeField]
	UISlider			m_slider;
	
	int					currRank;
	/// <summary>
	/// Index i holds the label for rank i + 1.
	/// </summary>
	readonly string[]	rankStr = new string[10] {"1", "2", "3", "4", "5", "6", "7", "8", "9", "10"};
	int					oldStep;
	int					oldDistance;
	FncPointer			SlideBlendFnc;
	float				time;
	float				lerpStart;
	float				lerpEnd;
	
	/// <summary>
	/// 초기 표시를 결정한다.
	/// </summary>
	public void Init()
	{
		if (RankTable.m_rankUser.Count == 0)
		{
			m_myObj.SetActive(false);
			return;
		}
		
		// The chase starts from the last entry, the lowest listed.
		currRank = RankTable.m_rankUser.Count - 1;
		
		m_rank.text = rankStr[currRank];
		m_myObj.SetActive(true);
		CheckDistance();
		oldStep = 0;
		m_slider.value = 0;
		SlideBlendFnc = P_VoidFnc;
		time = 0;
	}
	
	/// <summary>
	/// 내순위를 갱신한다.
	/// </summary>
	public void NextRank()
	{
		currRank--;
		if (currRank < 0)
		{
			m_myObj.SetActive(false);
			return;
		}
		
		m_rank.text = rankStr[currRank];
	}
	
	/// <summary>
	/// 순위변화에 따른 슬라이드를 계산한다.
	/// </summary>
	public void CheckDistance()
	{
		if (currRank < 0)
		{
			return;
		}
		
		//ジャンプで一気に超えた場合を考慮した作り
		while (RankTable.m_rankUser[currRank].clearStep <= PlayInfo.PassStep)
		{
			oldStep	= RankTable.m_rankUser[currRank].clearStep;
			oldDistance = 0;
			NextRank();
			if (currRank < 0)
			{
				return;
			}
		}
		
		int distance = RankTable.m_rankUser[currRank].clearStep - PlayInfo.PassStep;
		if (oldDistance != distance)
		{
			oldDistance = distance;
			m_distance.text = oldDistance.ToString();
			// Share of the gap from the last passed step to this entry already covered: oldStep
			// 10, clearStep 20, distance 4 gives lerpEnd = 1 - 4/10 = 0.6.
			lerpEnd = 1 - ((float)distance / (RankTable.m_rankUser[currRank].clearStep - oldStep));
			lerpStart = m_slider.value;
			SlideBlendFnc = P_SlideBlend;
			time = 0;
		}
	}
	
	void Update()
	{
		SlideBlendFnc();
	}
	
	/// <summary>
	/// 更新没止
	/// </summary>
	void P_VoidFnc()
	{
	}
	
	/// <summary>
	/// 緩やかなSlide表示
	/// </summary>
	void P_SlideBlend()
	{
		// At rate 5, time passes 1 after about 0.2 seconds; Mathf.Lerp clamps to lerpEnd
		// meanwhile.
		time += Time.deltaTime * 5;
		m_slider.value = Mathf.Lerp(lerpStart, lerpEnd, time);
		if (time > 1)
		{
			SlideBlendFnc = P_VoidFnc;
		}
	}
}
