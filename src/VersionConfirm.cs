/*
 * Animated version prompt: Enable shows the board, Ok calls UnityToAndroid's market move, and
 * Disable runs CancleCallBack, which must already be set, before playing the closing animation.
 */
using UnityEngine;

public class VersionConfirm : MonoBehaviour
{
    [SerializeField]
    private Animation m_ani;

    [SerializeField]
    private GameObject m_object;

    public delegate void FncPointer();
    public FncPointer CancleCallBack;

    public bool Enable()
    {
        m_object.SetActive(true);
        m_ani.Play("boardAnimation");
        return true;
    }

    public void Disable()
    {
        CancleCallBack();
        m_ani.Play("boardEnd");
    }

    //애니메이션 이벤트
    void View()
    {}

    void UnView()
    {
        m_object.SetActive(false);
    } 

    public void Ok()
    {
        UnityToAndroid.getInst().MarketMove();
    }
    
}
