/*
 * Wind: plays its sound; at view end stops both particle systems, clears itself from the manager,
 * schedules destruction and ends the weather.
 */
using UnityEngine;

public class WeatherWind : WeatherElemet {

	protected override void OnAwake() { 
		m_audioSource.volume = SoundManager.m_sfx;
		m_audioSource.clip = SfxManager.Instance.m_sfxClips[SFX.WEATHER_WIND];
		m_audioSource.Play();
	}

	protected override void Disable(){
		m_particle[0].enableEmission = false;
		m_particle[1].enableEmission = false;
		
		WeatherManager.Instance.EmptyCurrWeather();
		Invoke(destroyFncName, m_destroyTime);

		FinishWeather();
	}
}
