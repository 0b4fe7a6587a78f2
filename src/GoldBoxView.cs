/*
 * Plays the opened gold box: animation events call WaveBox, ViewParticle and AniFinish, and
 * m_eventView marks the menu as showing the event from Awake until AniFinish.
 */
using UnityEngine;

public class GoldBoxView : MonoBehaviour
{
	[SerializeField]
	private GameObject m_particle;

	[SerializeField]
	private AudioSource m_audioSource;

	private UI_EventPresent.GOLD m_prizeGold;

	private void Awake()
    {
		MenuMgr.Instance.m_eventView = true;
	}

	/// <summary>
	/// 보상된 골드값 받아오기
	/// </summary>
	public void PrizeGold(UI_EventPresent.GOLD gold)
	{
		m_prizeGold = gold;
	}

	/// <summary>
	/// 애니메이션으로 실행됨
	/// </summary>
	public void WaveBox()
	{
		m_audioSource.volume = SoundManager.m_sfx;
		// The hit sound loops until ViewParticle stops it.
		m_audioSource.loop = true;
        m_audioSource.clip = SfxManager.Instance.m_sfxClips[SFX.EVEMY_HIT];
        m_audioSource.Play();
	}

	/// <summary>
	/// 애니메이션으로 실행됨
	/// </summary>
	public void ViewParticle()
	{
		m_audioSource.Stop();
		SfxManager.Instance.Play(SFX.GOLD_BOX, 3);
		Instantiate(m_particle, transform.position - Vector3.forward, Quaternion.identity);
	}

	/// <summary>
	/// 애니메이션으로 실행됨
	/// </summary>
	public void AniFinish()
	{
		MenuMgr.Instance.m_shopMgr.GoldUIUpdate();
		UI_popupManager.Instance.OpenPopUP(UI_popupManager.POPUP.PRESENT);
		UI_popupManager.Instance.PaymentGold(m_prizeGold, UI_EventPresent.PAYMENT_STATE.PRIZE);
		// Destroy takes effect at the end of the frame, so the lines after it still run.
		Destroy(gameObject);
		MenuMgr.Instance.ReleseBlock();
		MenuMgr.Instance.m_eventView = false;
	}
}
