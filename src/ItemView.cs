/*
 * Shows one shop item with its icon, price and check mark, and toggles it in or out of the start
 * menu's buy list on each click. SetIcon and StartMenu must be set before Click, which uses the
 * stored id, price and menu.
 */
using UnityEngine;

public class ItemView : MonoBehaviour
{
	const string goldStr = "G";

	[SerializeField] private UISprite m_icon = null;
	[SerializeField] private UILabel m_price = null;
	[SerializeField] private UISprite m_checkIcon = null;

	private int m_itemId;
	private int m_itemPrice;
	private bool m_select;

	[SerializeField] private Transform m_myTrs = null;
	private GameStartMenu m_startMenu;

	public GameStartMenu StartMenu { set { m_startMenu = value; } }

	public void SetLocalPos(Vector3 lPos)
	{
		m_myTrs.localPosition = lPos;
	}

	public void Enable()
	{
		m_select = false;
		m_checkIcon.enabled = false;
	}

	public void SetIcon(int itemId)
	{
		m_itemId = itemId;
		m_icon.spriteName = ItemIconName.itemView_IconName[itemId];

		m_itemPrice = TableData.m_itemTable[itemId].m_price;
		// The price text is the table price followed by the gold suffix, so a price of 300 shows
		// as "300G".
		m_price.text = m_itemPrice.ToString() + goldStr;
	}

	public void Click()
	{
		if (m_select)
		{
			// 구입항목에서 삭제
			m_select = false;
			m_checkIcon.enabled = false;
			m_startMenu.ClickRealse(m_itemId, m_itemPrice);
		}
		else
		{
			// 구입목록에 추가
			if (m_startMenu.ClickBuy(m_itemId, m_itemPrice))
			{
				m_select = true;
				m_checkIcon.enabled = true;
			}
		}
	}
}
