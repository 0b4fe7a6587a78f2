/*
 * Singleton that tracks the current weather effect. PassStep draws a random WEATHER every 20th
 * step while no item boost is active, and any draw but NONE spawns that prefab under m_myTrs and
 * sets the player's weather state; effects call EmptyCurrWeather and Finish when they end.
 */
using UnityEngine;



public class WeatherManager : MonoBehaviour {

	static WeatherManager instance;

	[SerializeField]
	Transform m_myTrs;

	[SerializeField]
	GameObject[] m_weatherPrefab;

	const int m_createStep = 20;

	public static WeatherManager Instance {
		get { return instance; }
	}

	WeatherElemet m_currViewWeather;
	WEATHER m_currState;

	public WEATHER weather {
		get { return m_currState;}
	}

	void Awake() {
		instance = this;
		m_currState = WEATHER.NONE;
	}

	void OnDestroy() {
		instance = null;
	}

	public void Relese() {
		if(null != m_currViewWeather) {
			m_currViewWeather.DestroyThis();
			m_currViewWeather = null;
		}
	}

	public void EmptyCurrWeather() {
		m_currViewWeather = null;
	}

	public void InstantiateWeather(WEATHER weather) {
		if(null != m_currViewWeather) {
			m_currViewWeather.DestroyThis();
		}

		Transform currTrs = Instantiate(m_weatherPrefab[(int)weather]).transform;
		m_currViewWeather = currTrs.GetComponent<WeatherElemet>();
		
		currTrs.parent = m_myTrs;
		Vector3 pos = Vector3.zero;
		// Keeps the prefab's own z while x and y are zeroed under the parent.
		pos.z = currTrs.position.z;
		currTrs.localPosition = pos;
		currTrs.localRotation = Quaternion.identity;
		currTrs.localScale = Vector3.one;

		CommentManager.Instance.WeatherSpeech(weather);
	}

	public void PassStep() {
		int passValue = PlayInfo.PassStep;
		bool createCheck = false;

		createCheck |= !PlayerManager.Instance.IsItemBoost; //부스터

		// Example: PassStep 40 draws, 41 does not; 0 also passes the modulo test.
		if(createCheck && 0 == (passValue%(m_createStep))) {
			// Integer range 0..4; the value also indexes m_weatherPrefab, so the array follows the
			// enum order.
			WEATHER currState = (WEATHER)Random.Range(0, 5);
			m_currState = currState;
			if(WEATHER.NONE != currState) {
			InstantiateWeather(currState);
				PlayerManager.Instance.ChangeWeatherState(currState);
			}
		}
	}

	public void Finish() {
		m_currState = WEATHER.NONE;
		PlayerManager.Instance.FinishWeatherState();
	}
}
