/*
 * Sets the linked slider's value immediately, without any easing.
 */
using UnityEngine;

public class UIBoostChage : MonoBehaviour
{
    [SerializeField] private UISlider m_uislider;

    public void SetSliderValule(float value)
    {
        m_uislider.value = value;
    }
    
}
