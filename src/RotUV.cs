/*
 * Rolls a strip texture of m_division sections by moving its UV offset over about one second, then
 * calls FinishCallBack once.
 */
using UnityEngine;

public class RotUV : MonoBehaviour {
	public delegate void FncPointer();
	
	[SerializeField]
	UITexture m_texture;
	[SerializeField]
	int m_division = 5;

	[SerializeField]
	AudioSource m_audioSource;

	public FncPointer FinishCallBack;

	float m_oneSectValue;
	float m_endUV;
	float m_time;

	Rect m_uvRect;
	void Awake() {
		m_oneSectValue = 1f / m_division;
		
		m_uvRect = new Rect(0, 0, 1f, m_oneSectValue);

		m_texture.uvRect = m_uvRect;

		m_audioSource.volume = SoundManager.m_sfx;
		m_audioSource.clip = SfxManager.Instance.m_sfxClips[SFX.PRESENT_ROLLET];
	}

	public void SetValue(int data) {
		// Integer Random.Range adds 5 or 6 whole turns; the fraction picks section data-1, e.g.
		// data 3 of 5 sections gives 0.4.
		m_endUV = (data-1)*m_oneSectValue + Random.Range(5, 7);
	}

	void Update() {
		if(m_time <1) {
			m_time += (Time.deltaTime*1f);
			m_uvRect.y = GameFnc.CurveThreePos(m_endUV, 0, m_endUV+1, (1-m_time*m_time));
			m_texture.uvRect = m_uvRect;

			if(m_time > 1f) {
				FinishCallBack();
				m_audioSource.Stop();
			}
		}
	}
}
