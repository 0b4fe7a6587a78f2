/*
 * Shows a boost gauge on a slider that eases toward each new value. UpdateValue starts an ease
 * from the slider's current value, while SetValue jumps straight there and cancels any ease in
 * progress. Update calls whichever routine LerpUpdate holds.
 */
using UnityEngine;

public class UIBoostGage : MonoBehaviour
{
    private delegate void FncPointer();

    private FncPointer LerpUpdate;
    [SerializeField]
    private UISlider m_uislider;

    private float m_lerpStart;
    private float m_lerpEnd;
    private float m_time;

    public void Init()
    {
        m_uislider.value = 0;
        LerpUpdate = VoidFnc;
    }

    public void UpdateValue(float newValue)
    {
        m_time = 0;
        m_lerpEnd = newValue;
        m_lerpStart = m_uislider.value;
        LerpUpdate = SliderLerp;
    }

    public void SetValue(float newValue)
    {
        m_uislider.value = newValue;
        LerpUpdate = VoidFnc;
    }

    private void VoidFnc()
    {
        
    }

    private void SliderLerp()
    {
        // Scaled time times 5 makes an ease take about 0.2 seconds. Mathf.Lerp clamps its factor,
        // so overshooting 1 still lands on the target.
        m_time += Time.deltaTime*5;
        m_uislider.value = Mathf.Lerp(m_lerpStart,m_lerpEnd,m_time);
        if (m_time > 1)
        {
            LerpUpdate = VoidFnc;
        }
    }


    private void Awake()
    {
        Init();
    }

    private void Update()
    {
        LerpUpdate();
    }
}
