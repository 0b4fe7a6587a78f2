/*
 * User info popup that fills in the name, total rank and formatted play time each time it opens.
 */
using System.Text;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class UI_UserInfo : UI_popupInterface
{
	[SerializeField] private UILabel m_name = null;
	[SerializeField] private UILabel m_rank = null;
	[SerializeField] private UILabel m_playTime = null;

	public override bool Enable()
	{
		Init();

		m_object.SetActive(true);
		m_ani.Play("boardAnimation");
		return true;
	}

	public override void Disable()
	{
		m_ani.Play("boardEnd");
	}

	protected override void View() { }

	protected override void UnView()
	{
		m_object.SetActive(false);
	}

	public void Init()
	{
		m_name.text = Social.localUser.userName;
		m_rank.text = UserInfo.myTotalRank.ToString();
		SetTime();
	}

	private void SetTime()
	{
		int hour, min;

		// Play time is treated as seconds and split into hours, minutes and seconds, and zero
		// hours or minutes are left out. So 3725 becomes "1시 2분 5초" and 45 becomes "45초".
		int sec = UserInfo.playTime % 60;
		min = UserInfo.playTime / 60;
		hour = min / 60;
		min %= 60;

		StringBuilder sb = new StringBuilder();

		if (0 != hour)
		{
			sb.Append(hour.ToString());
			sb.Append("시");
			sb.Append(" ");
		}

		if (0 != min)
		{
			sb.Append(min.ToString());
			sb.Append("분");
			sb.Append(" ");
		}

		sb.Append(sec.ToString());
		sb.Append("초");

		m_playTime.text = sb.ToString();
		sb = null;
	}

}
