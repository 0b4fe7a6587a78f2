/*
 * Sound options: the sliders load the saved volumes on enable, changes update playback volume
 * live, and the values are saved on disable.
 */
using UnityEngine;

public class UI_SoundOption : MonoBehaviour
{
	[SerializeField] private PopUPSlideValue m_bgmSlider = null;
	[SerializeField] private PopUPSlideValue m_sfxSlider = null;

	void OnEnable()
	{
		m_bgmSlider.ValueUpdate(SoundManager.m_bgm);
		m_sfxSlider.ValueUpdate(SoundManager.m_sfx);	
	}

	void OnDisable()
	{
		SoundManager.SetBgm(m_bgmSlider.Value);
		SoundManager.SetSfx(m_sfxSlider.Value);
	}


	public void BgmUpdate()
	{
		BgmManager.Instance.VolumeUpdate(m_bgmSlider.Value);
	}

	public void SfxUpdate()
	{
		SfxManager.Instance.VolumeUpdate(m_sfxSlider.Value);
	}
}
