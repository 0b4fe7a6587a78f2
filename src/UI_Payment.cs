/*
 * Payment popup. On opening, it greys out and disables the no-ads purchase if the user already has
 * no ads, or restores it otherwise, then shows the board with its open animation.
 */
using UnityEngine;

public class UI_Payment : UI_popupInterface
{
	[SerializeField] private UIButton m_noAdsBtn;
	[SerializeField] private Collider m_noAdsCollider;
	[SerializeField] private UISprite m_noAdsIcon;
	[SerializeField] private UILabel m_noAdsPrice;

	public override bool Enable()
	{
		if (UserInfo.bNoAds)
		{
			// Both branches set the state, collider, icon tint and price label, so each opening
			// reflects the current flag.
			m_noAdsBtn.state = UIButtonColor.State.Disabled;
			m_noAdsCollider.enabled = false;
			m_noAdsIcon.color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
			m_noAdsPrice.enabled = false;
		}
		else
		{
			m_noAdsBtn.state = UIButtonColor.State.Normal;
			m_noAdsCollider.enabled = true;
			m_noAdsIcon.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			m_noAdsPrice.enabled = true;
		}

		SuccessFnc();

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

	private void SuccessFnc()
	{
		m_object.SetActive(true);
		m_ani.Play("boardAnimation");
	}
}
