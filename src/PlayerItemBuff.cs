using UnityEngine;
/// <summary>
/// Player item buff.
/// </summary>
public class PlayerItemBuff : MonoBehaviour 
{
	/// <summary>
	/// Inspector order is fixed: 0 magnet, 1 recovery, 2 boost, 3 shield, 4 money.
	/// </summary>
	public BuffInterface[] m_buff;

	private bool[] m_itemUse;

	public void InitBuff()
	{
		for(int i=0;i<m_buff.Length;i++)
		{
			m_buff[i].InActive();
		}
	}

	public void MagnetWorldItem(bool isItem)
	{
		// An item pickup doubles the buff duration compared with other triggers.
		m_buff[0].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.MAGNET);
	}
	public void Recovery(bool isItem)
	{
		m_buff[1].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.RECOVERY);
	}
	public void BoostBuff(bool isItem)
	{
		m_buff[2].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.BOOST);
	}
	public bool Shield(bool isItem)
	{
		// Returns true only when this call raised a shield that was not already up.
		bool returnVoid = !m_buff[3].IsActive;
		m_buff[3].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.SHEIDE);
		return returnVoid;
	}
	
	public void BreakShield()
	{
		m_buff[3].InActive();
	}

	public void MoneyBuff(bool isItem)
	{
		m_buff[4].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
			CommentManager.Instance.GetWorldItem(ITEM_STATE.MONEY);
	}

}
