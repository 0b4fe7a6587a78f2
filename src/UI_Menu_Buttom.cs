/*
 * Bottom menu bar that switches between the main buttons and the character buttons and opens or
 * closes the character info panel to match. It also sets the character action button from
 * ownership, sale status and the current selection.
 */
using UnityEngine;

public class UI_Menu_Buttom : MonoBehaviour
{
	[SerializeField] private GameObject m_buttonTopObj = null;
	[SerializeField] private BottomButtonCtrl m_main = null;
	[SerializeField] private CharcterButtonCtrl m_character = null;
	[SerializeField] private UI_CharacterInfo m_characterInfo = null;

	public void LogInState()
	{
		m_main.Enable();
		m_character.Disable();
		m_characterInfo.Close();
	}

	public void LogOutState()
	{
		m_main.Disable();
		m_character.Disable();
		m_characterInfo.Close();
	}

	public void ChacterSelect(int selectIdx)
	{
		m_main.Disable();
		m_character.Enable();
		m_characterInfo.Open();

		ChangeCharaterShopBtn(selectIdx);
	}

	public void MainButton()
	{
		m_main.Enable();
		m_character.Disable();
		m_characterInfo.Close();
	}

	public void InfoUpdate(int characterID)
	{
		m_characterInfo.SetState(characterID);
	}

	public void NoneHaveCharacter()
	{
	}

	public void HaveCharacter()
	{
	}

	/// <summary>
	/// An unowned character on sale gets BUY and an unowned one not on sale gets EVENT. The owned
	/// current character gets SELECT, and any other owned one gets OK.
	/// </summary>
	public void ChangeCharaterShopBtn(int selectIdx)
	{ 
		// 해당 캐릭터를 보유하지 않았다면
		if (!UserInfo.userCharacter[selectIdx])
		{
			// 판매중이라면
			if (TableData.m_characterTable[selectIdx].m_sell)
			{
				// 구입하기
				m_character.ChangeBtn(CharcterButtonCtrl.BTN_STATE.BUY);
			}
			else
			{
				// 이벤트 지급형 케릭터
				m_character.ChangeBtn(CharcterButtonCtrl.BTN_STATE.EVENT);
			}
		}
		else
		{
			// 선택한 캐릭터와 동일할때 
			if (selectIdx == UserInfo.characterID )
			{
				// 선택완료
				m_character.ChangeBtn(CharcterButtonCtrl.BTN_STATE.SELECT);
			}
			else
			{
				// 선택
				m_character.ChangeBtn(CharcterButtonCtrl.BTN_STATE.OK);
			}
		}
			
		
	}
}
