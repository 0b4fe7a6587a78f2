/*
 * Moves a slider from its current value to a target by swapping the per-frame delegate between a
 * lerp step and a no-op.
 */
using UnityEngine;

public class UISliderLerp : MonoBehaviour
{
	[SerializeField] private UISlider m_slider = null;
	[SerializeField] private float m_lerpSpeed = 2.0f;

	private float m_startValue;
	private float m_endValue;
	private float m_lerpTime;

	private delegate void FncPointer();
	private FncPointer LerpFnc;

	public void SetValue(float lerpValue)
	{
		m_startValue = m_slider.value;
		m_endValue = lerpValue;
		LerpFnc = PLerpSlider;
		m_lerpTime = 0.0f;
	}

	void PVoidFnc()
	{
	}

	void PLerpSlider()
	{
		// At speed 2, progress reaches 1 after 0.5 s. Past 1 it is clamped and Update falls back
		// to the no-op.
		m_lerpTime += Time.deltaTime * m_lerpSpeed;
		if (m_lerpTime > 1.0f)
		{
			m_lerpTime = 1.0f;
			LerpFnc = PVoidFnc;
		}

		m_slider.value = Mathf.Lerp(m_startValue, m_endValue, m_lerpTime);
	}

	void Awake()
	{
		LerpFnc = PVoidFnc;
	}

	void Update()
	{
		LerpFnc();
	}
}
