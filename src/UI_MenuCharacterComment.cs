/*
 * Speech balloon that shows a character's menu line, sizes itself to the text, and fades to full
 * or half opacity depending on whether the character is owned.
 */
using UnityEngine;

public class UI_MenuCharacterComment : MonoBehaviour
{
	[SerializeField] private GameObject m_myObj = null;
	[SerializeField] private UISprite m_balloon = null;
	[SerializeField] private UILabel m_labelTxt = null;
	[SerializeField] private TweenAlpha m_lastTweenAlpha = null;

	public void View()
	{
		m_myObj.SetActive(true);
		m_labelTxt.text = string.Empty;
	}

	public void UnView()
	{
		m_myObj.SetActive(false);
	}

	public void UpdateCharacterComment(int chrID, bool useChr)
	{
		// 해당 캐릭터의 메뉴 대사
		m_labelTxt.text = TableData.m_chrComment[chrID][COMMENT_STATE.MENU][0];
		// The label is reset to 1x1 and made pixel-perfect. The balloon is then sized from the
		// label's resulting width and height plus 65 and 30.
		m_labelTxt.SetDimensions(1, 1);
		m_labelTxt.MakePixelPerfect();
		m_balloon.SetDimensions(m_labelTxt.width + 65, m_labelTxt.height + 30);

		if (useChr)
		{
			m_lastTweenAlpha.to = 1.0f;
		}
		else
		{
			m_lastTweenAlpha.to = 0.5f;
		}

		m_lastTweenAlpha.ResetToBeginning();
		m_lastTweenAlpha.enabled = true;
	}
}
