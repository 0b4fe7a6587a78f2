/*
 * Shows a buff icon whose fill reflects a value, starting shifted 128 units right. In replays a
 * position tween from its beginning, and Out shifts the icon 128 units right of wherever it sits.
 */
using UnityEngine;

public class BuffUIElemnet : MonoBehaviour 
{
    [SerializeField] private UISprite m_icon;
    [SerializeField] private TweenPosition m_tweenPos;        
    public void FillUpdate(float fill)
    {
        m_icon.fillAmount = fill;
    }

    private Transform m_myTrs;
	
    private void Start()
    {
        m_myTrs = transform;
        m_myTrs.localPosition += Vector3.right * 128;
    }

    public void In()
    {
        m_tweenPos.ResetToBeginning();
        m_tweenPos.enabled = true;
    }

    public void Out()
    {
        m_myTrs.localPosition += Vector3.right * 128;
    }
}
