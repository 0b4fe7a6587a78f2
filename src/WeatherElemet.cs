/*
 * Base for weather effects: Awake subscribes to volume changes, starts a coroutine that calls the
 * subclass's Disable after m_viewTime seconds, then runs OnAwake; subclasses schedule DestroyThis
 * by name.
 */
using UnityEngine;
using System.Collections;

public class WeatherElemet : MonoBehaviour {

	protected delegate void FncPointer();

	protected const string destroyFncName = "DestroyThis";
	private const string viewTimeFncName = "ViewTime";

	[SerializeField]
	protected AudioSource m_audioSource;
	[SerializeField]
	protected ParticleSystem[] m_particle;

	[SerializeField]
	protected float m_viewTime = 2f;

	[SerializeField] 
	protected float m_destroyTime = 1f;
	
	public void DestroyThis() {
		// Unsubscribing before destruction keeps the singleton's event from calling VolumeUpdate
		// on a destroyed object.
		SfxManager.Instance.VolumeUpdateEvent -= VolumeUpdate;

		StopAllCoroutines();
		Destroy(this.gameObject);
	}

	protected void Awake() {
		SfxManager.Instance.VolumeUpdateEvent += VolumeUpdate;

		// Started by name and stopped by StopAllCoroutines in DestroyThis.
		StartCoroutine(viewTimeFncName);
		OnAwake();
	}

	protected void P_VoidFnc() { }

	protected virtual void OnAwake() {}

	protected virtual void Enable() {}
	protected virtual void Disable(){}

	protected void FinishWeather() {
		WeatherManager.Instance.Finish();
	}

	void VolumeUpdate(object obj, System.EventArgs arg) {
		m_audioSource.volume = SfxManager.Instance.changeValue;
	}

	IEnumerator ViewTime()
	{
		yield return new WaitForSeconds(m_viewTime);
		Disable();
	}
}
