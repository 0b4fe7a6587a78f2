/*
 * When the user has removed ads, Init shows the no-ads sprite and destroys the ad button's
 * collider so it can no longer be clicked; otherwise it shows the ad sprite.
 */
using UnityEngine;

public class MenuMainButton : MonoBehaviour 
{
	private const string adsStpriteStr = "ad_btn";
	private const string noAdsStpriteStr = "purchase04";

	[SerializeField]
	private UISprite m_adButtonSprite;
	[SerializeField]
	private UIButton m_adButton;
	

	public void Init() 
	{
		if (UserInfo.bNoAds)
		{
			m_adButtonSprite.spriteName = noAdsStpriteStr;

			Destroy(m_adButton.collider);
		}
		else 
		{
			m_adButtonSprite.spriteName = adsStpriteStr;
		}
	}


}
