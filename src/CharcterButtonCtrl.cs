/*
 * Extends the bottom panel with state buttons. It shows the button for the current BTN_STATE and
 * hides the previous one on each change.
 */
using UnityEngine;

public class CharcterButtonCtrl : BottomButtonCtrl
{
    [SerializeField]
    protected GameObject[] m_selectBtn;

    private BTN_STATE m_currState;

    public enum BTN_STATE
    {
        SELECT,BUY,OK,EVENT,COUNT
    }

    void Awake()
    {
        m_currState = BTN_STATE.SELECT;
        m_selectBtn[0].SetActive(true);
        m_selectBtn[1].SetActive(false);
        m_selectBtn[2].SetActive(false);
        m_selectBtn[3].SetActive(false);
    }


    public void ChangeBtn(BTN_STATE state)
    {
        if(m_currState != state)
        {
            // Enum values index m_selectBtn, so the array needs four entries, SELECT through
            // EVENT.
            m_selectBtn[(int)m_currState].SetActive(false);
            m_currState = state;
        }
        m_selectBtn[(int)m_currState].SetActive(true);
        
    }
}
