/*
 * Thin wrapper that exposes and sets the value of one NGUI slider.
 */
using UnityEngine;

public class PopUPSlideValue : MonoBehaviour
{
    [SerializeField]
    private UISlider m_slider;
    public float Value
    {
        get { return m_slider.value; }
    }

    public void ValueUpdate(float fValue)
    {
       m_slider.value = fValue;
   } 
}
