/*
 * Reward popup that sets its title from the reason the gold was paid and shows only the matching
 * gold-amount object.
 */
using UnityEngine;

public class UI_EventPresent : UI_popupInterface
{
	public enum GOLD
	{
		HUNDRED = 0,
		THREE_HUNDRED,
		FIVE_HUNDRED,
		THOUSAND,
		FIVE_THOUSAND,
		COUNT,
	}

	/// <summary>
	/// Amounts line up with GOLD by index, so PrizeGold[(int)GOLD.THOUSAND] is 1000. COUNT is the
	/// number of amounts, not an amount.
	/// </summary>
	public static readonly int[] PrizeGold = { 100, 300, 500, 1000, 5000 };

	[SerializeField] private GameObject[] m_moneyObj = null;

	[SerializeField] private UILabel m_title = null;

	public enum PAYMENT_STATE
	{
		FIRST_CONNECT,
		KAKAO_TALK,
		FACE_BOOK,
		WEB_OPEN,
		PRIZE,
		PUSH_COME_IN,
	}

	public void SetTitle(PAYMENT_STATE payment)
	{
		switch (payment)
		{
			case PAYMENT_STATE.FIRST_CONNECT :
				m_title.text = "첫 접속 축하금";
				break;
			case PAYMENT_STATE.KAKAO_TALK :
				m_title.text = "카카오톡 친구초대 포상금";
				break;
			case PAYMENT_STATE.FACE_BOOK :
				m_title.text = "페이스북 공유 포상금";
				break;
			case PAYMENT_STATE.WEB_OPEN :
				m_title.text = "웹페이지 Open 포상금";
				break;
			case PAYMENT_STATE.PRIZE :
				m_title.text = "당첨";
				break;
			case PAYMENT_STATE.PUSH_COME_IN:
				m_title.text = "푸쉬 알람 포상금";
				break;
		}
	}

	public void SetGold(GOLD gold)
	{
		for (int i = 0; i < m_moneyObj.Length; ++i)
		{
			m_moneyObj[i].SetActive(false);
		}

		// Every money object is hidden first so only the chosen one stays visible. The GOLD value
		// is used as the index, so m_moneyObj must follow GOLD's order.
		m_moneyObj[(int)gold].SetActive(true);
	}

	public override bool Enable()
	{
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
}
