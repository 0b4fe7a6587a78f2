/*
 * Character info panel that slides in and out with a position tween. It fills in the character's
 * name, owned state or price, stat bars and skill text from the character table. Open slides it
 * into view, shows the comment balloon and loads the current character. Close slides it away and
 * hides the comment.
 */
using UnityEngine;

public class UI_CharacterInfo : MonoBehaviour
{
	private const float unViewPos = 370.0f;
	private const float viewPos = -35.0f;
	/// <summary>
	/// Stat values are divided by this to map onto the 0–1 slider range, so a stat of 5 fills the
	/// bar.
	/// </summary>
	private const float maxStateValue = 5.0f;

	[SerializeField] private TweenPosition m_tweenPos = null;
	[SerializeField] private UILabel m_name = null;

	[SerializeField] private UISliderLerp m_hpSlider = null;
	[SerializeField] private UISliderLerp m_powerSlider = null;
	[SerializeField] private UISliderLerp m_boostSlider = null;

	[SerializeField] private UISprite m_priceIcon = null;
	[SerializeField] private UILabel m_price = null;

	[SerializeField] private GameObject m_skillObj = null;
	[SerializeField] private UILabel m_skillLabel = null;
	[SerializeField] private UI_MenuCharacterComment m_comment = null;


	private Transform m_myTrs;

	void Awake()
	{
		m_myTrs = transform;
	}

	public void Open()
	{
		// The tween starts from the panel's current position, so closing during an open slides
		// back from where it is instead of jumping.
		m_tweenPos.from = m_myTrs.localPosition;
		m_tweenPos.to = new Vector3(-55.0f, viewPos, 0.0f);
		m_tweenPos.ResetToBeginning();
		m_tweenPos.enabled = true;

		m_comment.View();
		SetState(MenuMgr.Instance.m_uiMenu.m_charcterVeiw.CurrCharacterID);
		SfxManager.Instance.Play(MENU.BAR_SLIDE, 0);
	}

	public void Close()
	{
		m_tweenPos.from = m_myTrs.localPosition;
		m_tweenPos.to = new Vector3(-55.0f, unViewPos, 0.0f);
		m_tweenPos.ResetToBeginning();
		m_tweenPos.enabled = true;

		m_comment.UnView();
	}
	
	public void SetState(int characterID)
	{
		CharacterData cData = TableData.m_characterTable[characterID];

		m_name.text = cData.m_name;
		
		// An owned character shows the acquired text with no price icon; an unowned one shows its
		// table price next to the icon.
		if (UserInfo.userCharacter[characterID]) // 획득된 캐릭터
		{
			m_price.text = "획득 완료";
			m_priceIcon.enabled = false;
			m_comment.UpdateCharacterComment(characterID, true);
		}
		else
		{
			m_priceIcon.enabled = true;
			m_price.text = cData.Price.ToString();
			m_comment.UpdateCharacterComment(characterID, false);
		}

		// Life is raised by one before scaling, so Life 2 gives (2+1)/5 = 0.6, while Power 2 gives
		// 0.4.
		m_hpSlider.SetValue((cData.Life + 1) / maxStateValue);
		m_powerSlider.SetValue(cData.Power / maxStateValue);
		m_boostSlider.SetValue(cData.Boost/ maxStateValue);

		// Every skill except NONE shows the skill box, and most texts include SkillLength as a use
		// count. A value that matches no case leaves the previous text and box state as they were.
		switch((SKILL)cData.Skill)
		{
			case SKILL.NONE:
				m_skillObj.SetActive(false);
				m_skillLabel.text = string.Empty;
				break; 
			case SKILL.BOOST_100:
				m_skillObj.SetActive(true);
				m_skillLabel.text = "100 단계까지 단숨에 이동!";
				break;
			case SKILL.BOOST_MAX_GO:
				m_skillObj.SetActive(true);
				m_skillLabel.text = string.Format("MAX 부스터를 {0}번 발동!", cData.SkillLength);
				break;
			case SKILL.SHEIDE:
				m_skillObj.SetActive(true);
				m_skillLabel.text = string.Format("SHEIDE를 {0}번 사용!", cData.SkillLength);
				break;
			case SKILL.RECOVERY:
				m_skillObj.SetActive(true);
				m_skillLabel.text = string.Format("체력회복을 {0}번 사용!", cData.SkillLength);
				break;
			case SKILL.BOOST_UP:
				m_skillObj.SetActive(true);
				m_skillLabel.text = string.Format("부스터 충전 2배를 {0}번 사용!", cData.SkillLength);
				break;
			case SKILL.MONEY_UP:
				m_skillObj.SetActive(true);
				m_skillLabel.text = string.Format("GOLD 획득 2배를 {0}번 사용!", cData.SkillLength);
				break;
			case SKILL.MAGNET:
				m_skillObj.SetActive(true);
				m_skillLabel.text = string.Format("자석 효과를 {0}번 사용!", cData.SkillLength);
				break;
		}
	}
}
