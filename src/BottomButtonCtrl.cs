/*
 * Slides a bottom button panel between a shown and a hidden local position with one position
 * tween, and shows or hides an optional cancel button along with it.
 */
using UnityEngine;

public class BottomButtonCtrl : MonoBehaviour
{
    [SerializeField]
    protected TweenPosition m_tweenPos;

    [SerializeField]
    protected Vector3 m_viewPos;

    [SerializeField]
    protected Vector3 m_hidePos;

    [SerializeField]
    protected Transform m_myTrs;

    [SerializeField]
    protected GameObject m_cancleBtn;
    
    public void Enable()
    {
        // The tween starts from the current position, not its last end, so reversing a slide
        // halfway continues smoothly. ResetToBeginning rewinds it so enabling it replays the move.
        m_tweenPos.from = m_myTrs.localPosition;
        m_tweenPos.to = m_viewPos;
        m_tweenPos.ResetToBeginning();
        m_tweenPos.enabled = true;
        if (null != m_cancleBtn)
        {
            m_cancleBtn.SetActive(true);
        }
    }

    public void Disable()
    {
        m_tweenPos.from = m_myTrs.localPosition;
        m_tweenPos.to = m_hidePos;
        m_tweenPos.ResetToBeginning();
        m_tweenPos.enabled = true;
        if (null != m_cancleBtn)
        {
            m_cancleBtn.SetActive(false);
        }
    }

    public void BtnActvie(bool active)
    {
        if (null != m_cancleBtn)
        {
            m_cancleBtn.SetActive(active);
        }
    }
    
}
