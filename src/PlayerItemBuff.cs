/*
 * Routes item pickups to the buff components in m_buff, which is indexed by ITEM_STATE, so the
 * array order must match that enum. Each pickup activates its buff with multiplier 2 when isItem
 * is true and 1 otherwise. A pickup comment is shown only for character 0.
 */
using UnityEngine;
/// <summary>
/// Player item buff.
/// </summary>
public class PlayerItemBuff : MonoBehaviour 
{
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
		m_buff[(int)ITEM_STATE.MAGNET].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.MAGNET);
	}
	public void Recovery(bool isItem)
	{
		m_buff[(int)ITEM_STATE.RECOVERY].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.RECOVERY);
	}
	public void BoostBuff(bool isItem)
	{
		m_buff[(int)ITEM_STATE.BOOST].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.BOOST);
	}
	public bool Shield(bool isItem)
	{
		// Read before Active, so the result is true only when this pickup turns the shield on, not
		// when one is already up.
		bool isNewShield = !m_buff[(int)ITEM_STATE.SHEIDE].IsActive;
		m_buff[(int)ITEM_STATE.SHEIDE].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
		CommentManager.Instance.GetWorldItem(ITEM_STATE.SHEIDE);
		return isNewShield;
	}
	
	public void BreakShield()
	{
		m_buff[(int)ITEM_STATE.SHEIDE].InActive();
	}

	public void MoneyBuff(bool isItem)
	{
		m_buff[(int)ITEM_STATE.MONEY].Active(isItem?2.0f:1.0f);
		if(UserInfo.characterID==0)
			CommentManager.Instance.GetWorldItem(ITEM_STATE.MONEY);
	}

}
