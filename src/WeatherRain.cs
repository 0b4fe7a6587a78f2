/*
 * Rain effect that, besides sound and particles, fades a background renderer's _TintColor alpha in
 * on start and out on disable; Update runs the fade step held in BackBlendFnc.
 */
using UnityEngine;

public class WeatherRain : WeatherElemet {
	private const string matColorStr = "_TintColor";

	[SerializeField]
	Renderer m_backRender;

	FncPointer BackBlendFnc;

	Color m_orgColor;
	Color m_nonColor;

	float m_time;
	float m_lerpSpeed = 1f;

	protected override void OnAwake() { 
		m_orgColor = m_backRender.material.GetColor(matColorStr);
		// The same tint with alpha 0, the other end of both fades.
		m_nonColor = m_orgColor;
		m_nonColor.a = 0;
		BackBlendFnc = P_VoidFnc;

		m_audioSource.volume = SoundManager.m_sfx;
		m_audioSource.clip = SfxManager.Instance.m_sfxClips[SFX.WEATHER_RAIN];
		m_audioSource.Play();

		Enable();
	}
	protected override void Enable() { 
		m_time = 0;
		BackBlendFnc = P_ViewBlend;
		m_backRender.material.SetColor(matColorStr, m_nonColor);
	}
	protected override void Disable(){
		m_particle[0].enableEmission = false;
		
		m_time = 0;
		BackBlendFnc = P_UnViewBlend;
		// Each fade lasts 1/m_lerpSpeed seconds, one second with the default.
		m_backRender.material.SetColor(matColorStr, m_orgColor);
		
		WeatherManager.Instance.EmptyCurrWeather();
		Invoke(destroyFncName, m_destroyTime);

		FinishWeather();
	}

	void P_ViewBlend() {
		m_time += Time.deltaTime*m_lerpSpeed;

		// The last step runs with m_time just over 1; Color.Lerp clamps it, so the color lands on
		// the target.
		if(m_time > 1) {
			BackBlendFnc = P_VoidFnc;
		}
		m_backRender.material.SetColor(matColorStr, Color.Lerp(m_nonColor, m_orgColor, m_time));
	}
	
	void P_UnViewBlend() {
		m_time += Time.deltaTime*m_lerpSpeed;
		
		if(m_time > 1) {
			BackBlendFnc = P_VoidFnc;
		}
		m_backRender.material.SetColor(matColorStr, Color.Lerp(m_orgColor, m_nonColor, m_time));
	}

	void Update() {
		BackBlendFnc();
	}
}
