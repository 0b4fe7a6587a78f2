/*
 * Fog: plays its sound on start; at view end stops emission, clears itself from the manager,
 * schedules destruction and ends the weather.
 */
using UnityEngine;

public class WeatherFog : WeatherElemet {

	protected override void OnAwake() { 
		m_audioSource.volume = SoundManager.m_sfx;
		m_audioSource.clip = SfxManager.Instance.m_sfxClips[SFX.WEATHER_FOG];
		m_audioSource.Play();
	}

	protected override void Disable(){
		m_particle[0].enableEmission = false;
		
		WeatherManager.Instance.EmptyCurrWeather();
		Invoke(destroyFncName, m_destroyTime);

		FinishWeather();
	}
}
